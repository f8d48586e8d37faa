using System;
using System.Globalization;

/// <summary>
/// Small helpers shared by the panels: enum parsing, title casing, unix time and countdown text.
/// </summary>
public static class Util {

	/// <summary>
	/// Parses an enum name as the server and the profile write it, for example "RARE".
	/// </summary>
	public static T ParseEnum<T>(string value) {
		return (T)Enum.Parse(typeof(T), value, true);
	}

	/// <summary>
	/// "POWER FIRE" becomes "Power Fire".
	/// </summary>
	public static string ToTitleCase(string text) {
		return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(text.ToLowerInvariant());
	}

	/// <summary>
	/// Unix seconds, the unit of the server's end times such as chestUnlocked's.
	/// </summary>
	public static long GetCurrentTimestamp() {
		return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
	}

	/// <summary>
	/// Countdown text with the two largest units: 3900 gives "1h 05m", 270 gives "4m 30s", 20 gives "20s".
	/// </summary>
	public static string GetTimerText(int seconds) {
		if (seconds >= 3600) return (seconds / 3600) + "h " + (seconds % 3600 / 60).ToString("00") + "m";
		if (seconds >= 60) return (seconds / 60) + "m " + (seconds % 60).ToString("00") + "s";
		return Math.Max(seconds, 0) + "s";
	}

	public static string GetGreenText(string text) {
		return "<color=#00ff00>" + text + "</color>";
	}
}
