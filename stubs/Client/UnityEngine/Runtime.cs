// Stand-in for Unity's engine: Random, Screen, Input, Application, PlayerPrefs, SystemInfo, Debug, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		/// <summary>min inclusive, max exclusive (max when max &lt;= min).</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>min and max both inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>Fed by the host: PressKey / ReleaseKey / Click take effect for the next frame.</summary>
	public static class Input
	{
		static readonly HashSet<string> down = new HashSet<string>(), up = new HashSet<string>();
		static bool mouseDown;

		public static void PressKey(string name) { down.Add(name.ToLowerInvariant()); }
		public static void ReleaseKey(string name) { up.Add(name.ToLowerInvariant()); }
		public static void Click() { mouseDown = true; }

		public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		internal static void EndFrame() { down.Clear(); up.Clear(); mouseDown = false; }
	}

	public enum SystemLanguage { English, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Environment APP_VERSION, else "1.0.0".</summary>
		public static string version = Environment.GetEnvironmentVariable("APP_VERSION") ?? "1.0.0";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>Set by Quit(); the host program exits on it.</summary>
		public static bool quitRequested;
		public static void Quit() { quitRequested = true; }
		/// <summary>The stand-in only logs the URL.</summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	/// <summary>
	/// Kept on this machine's disk, one store per device (SystemInfo.deviceUniqueIdentifier) in PLAYERPREFS_DIR, else
	/// the user's application data folder: read on first use, written on each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;
		static string file;

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PlayerPrefs");
				file = Path.Combine(dir, SystemInfo.deviceUniqueIdentifier + ".json");
				prefs = new Dictionary<string, object>();
				if (!File.Exists(file)) return prefs;
				// Each value is stored as [type name, invariant text], so an int and a float stay apart.
				foreach (KeyValuePair<string, string[]> p in JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)))
					prefs[p.Key] = Convert.ChangeType(p.Value[1], Type.GetType("System." + p.Value[0]), CultureInfo.InvariantCulture);
				return prefs;
			}
		}

		static void Set(string key, object value)
		{
			Prefs[key] = value;
			Dictionary<string, string[]> data = new Dictionary<string, string[]>();
			foreach (KeyValuePair<string, object> p in prefs)
				data[p.Key] = new string[] { p.Value.GetType().Name, Convert.ToString(p.Value, CultureInfo.InvariantCulture) };
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllText(file, JsonSerializer.Serialize(data));
		}

		/// <summary>A new process: the store is read from disk again on next use.</summary>
		internal static void Forget() { prefs = null; }

		static T Get<T>(string key, T def) { object v; return Prefs.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		/// <summary>Environment DEVICE_ID if set, else a hash of the machine name (stable on one machine).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				string id = Environment.GetEnvironmentVariable("DEVICE_ID");
				if (!string.IsNullOrEmpty(id)) return id;
				byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName));
				return Convert.ToHexString(h).ToLowerInvariant();
			}
		}
	}

	/// <summary>One line each to Console.Out: "[Log] ...", "[Warning] ...", "[Error] ...".</summary>
	public static class Debug
	{
		public static void Log(object message) { Write("[Log] ", message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		static void Write(string prefix, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix + s.Replace("\r", "").Replace("\n", " | "));
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
