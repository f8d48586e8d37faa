// Replaces the SmartFox client's requests: each one is the wire message it sends (../shared/PROTOCOL.md).
using Sfs2X.Entities.Data;

namespace Sfs2X.Requests
{
	public interface IRequest
	{
		/// <summary>The message written on the wire: "t" names the kind of request.</summary>
		ISFSObject Message();
	}

	public class LoginRequest : IRequest
	{
		private readonly ISFSObject message = new SFSObject();

		public LoginRequest(string userName, string password, string zoneName, ISFSObject parameters)
		{
			message.PutUtfString("t", "login");
			message.PutUtfString("name", userName);
			message.PutUtfString("password", password);
			message.PutUtfString("zone", zoneName);
			message.PutSFSObject("params", parameters ?? new SFSObject());
		}

		public ISFSObject Message() { return message; }
	}

	public class LogoutRequest : IRequest
	{
		public ISFSObject Message()
		{
			ISFSObject message = new SFSObject();
			message.PutUtfString("t", "logout");
			return message;
		}
	}

	public class ExtensionRequest : IRequest
	{
		private readonly ISFSObject message = new SFSObject();

		public ExtensionRequest(string extCmd, ISFSObject parameters)
		{
			message.PutUtfString("t", "ext");
			message.PutUtfString("cmd", extCmd);
			message.PutSFSObject("params", parameters ?? new SFSObject());
		}

		public ISFSObject Message() { return message; }
	}
}
