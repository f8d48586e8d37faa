// Stand-in for Unity's engine: Random, Screen, Input, Application, PlayerPrefs, SystemInfo, Debug, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		/// <summary>min inclusive, max exclusive (max when max &lt;= min).</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>min and max both inclusive.</summary>
		public static float Range(float min, float max) { return min + (float)(rng.Next(0, int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi = 326;
		public static int sleepTimeout;
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0, Mouse1
	}

	/// <summary>Fed by the host: PressKey / ReleaseKey / Click take effect for the next frame.</summary>
	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;

		public static void PressKey(string name) { name = name.ToLowerInvariant(); held.Add(name); down.Add(name); }
		public static void ReleaseKey(string name) { name = name.ToLowerInvariant(); held.Remove(name); up.Add(name); }
		public static void Click() { mouseDown = mouseUp = true; }

		public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyDown(KeyCode k) { return GetKeyDown(Name(k)); }
		public static bool GetKeyUp(KeyCode k) { return GetKeyUp(Name(k)); }
		public static bool GetKey(KeyCode k) { return GetKey(Name(k)); }
		static string Name(KeyCode k)
		{
			string s = k.ToString().ToLowerInvariant();
			if (s.StartsWith("alpha")) return s.Substring(5);
			if (s.EndsWith("arrow")) return s.Substring(0, s.Length - 5);
			return s;
		}
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
		public static int touchCount { get { return 0; } }

		internal static void EndFrame() { down.Clear(); up.Clear(); mouseDown = mouseUp = false; }
		internal static void Clear() { EndFrame(); held.Clear(); mousePosition = Vector3.zero; }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android, LinuxPlayer, WindowsEditor }
	public enum SystemLanguage { English, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>Environment APP_VERSION, else "1.0.0".</summary>
		public static string version = Environment.GetEnvironmentVariable("APP_VERSION") ?? "1.0.0";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static string persistentDataPath { get { return System.IO.Path.GetTempPath(); } }
		/// <summary>Set by Quit(); the host program exits on it.</summary>
		public static bool quitRequested;
		/// <summary>The last URL OpenURL was given (the stand-in only logs it).</summary>
		public static string lastOpenedURL;
		public static void Quit() { quitRequested = true; }
		public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }
	}

	/// <summary>In memory only.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T def) { object v; return prefs.TryGetValue(key, out v) && v is T ? (T)v : def; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Device"; } }
		public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }
		public static string deviceName { get { return Environment.MachineName; } }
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
		public static void Log(object message, Object context) { Write("[Log] ", message); }
		public static void LogWarning(object message) { Write("[Warning] ", message); }
		public static void LogWarning(object message, Object context) { Write("[Warning] ", message); }
		public static void LogError(object message) { Write("[Error] ", message); }
		public static void LogError(object message, Object context) { Write("[Error] ", message); }
		public static void LogException(Exception e) { Engine.LogException(e, null); }
		public static void LogFormat(string format, params object[] args) { Write("[Log] ", string.Format(format, args)); }
		static void Write(string prefix, object message)
		{
			string s = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine(prefix + s.Replace("\r", "").Replace("\n", " | "));
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
}
