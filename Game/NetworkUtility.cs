using System.Net;
using System.Net.Sockets;

/// <summary>
/// Turns the server host setting into an IPv4 address the connection can use.
/// </summary>
public static class NetworkUtility {

	/// <summary>
	/// An address is passed through; a host name is resolved to its first IPv4 address. When the
	/// name does not resolve, it is returned unchanged and the connection reports the failure.
	/// </summary>
	public static string ResolveIPv4Address(string host) {
		IPAddress address;
		if (IPAddress.TryParse(host, out address)) return host;
		try {
			foreach (IPAddress entry in Dns.GetHostAddresses(host)) {
				if (entry.AddressFamily == AddressFamily.InterNetwork) return entry.ToString();
			}
		}
		catch (SocketException) {
		}
		return host;
	}
}
