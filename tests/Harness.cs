using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the start's scenes in the test process against the server stand-in on 127.0.0.1 and steps the frame
/// loop, as the start does in real time.
/// </summary>
public static class Harness
{
	private static int players;

	/// <summary>The tests' prefs stay apart from a player's, in a folder of this process's own.</summary>
	static Harness()
	{
		string prefs = Path.Combine(Path.GetTempPath(), "tests_prefs_" + Environment.ProcessId);
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefs);
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => { if (Directory.Exists(prefs)) Directory.Delete(prefs, true); };
	}

	/// <summary>A new device (its own prefs, so its own player on the server), then the scene as the app starts it.</summary>
	public static void Load(string scene, bool server = true)
	{
		Environment.SetEnvironmentVariable("DEVICE_ID", "tester" + (++players) + "_" + Environment.ProcessId);
		Restart(scene, server);
	}

	/// <summary>
	/// The app started again on this device: no objects, the game's static singletons cleared, the prefs read
	/// again from disk, then the scene.
	/// </summary>
	public static void Restart(string scene, bool server = true)
	{
		Environment.SetEnvironmentVariable("SFX_HOST", "127.0.0.1");
		// The previous run's connection ends as it does when the app quits.
		Engine.Quit();
		Engine.Reset();
		ResetStatics();
		// Start keeps a running server; a test without one stops it, and the next test starts it again.
		if (server) GameServer.Server.Start();
		else GameServer.Server.Stop();
		SceneManager.Builder = Scenes.Build;
		SceneManager.LoadScene(scene);
	}

	private static Dictionary<FieldInfo, object> initial;

	/// <summary>The game's statics as a new process has them: singletons cleared, other values as first read.</summary>
	private static void ResetStatics()
	{
		if (initial == null)
		{
			initial = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(SFX).Assembly.GetTypes())
			{
				if (type.ContainsGenericParameters) continue;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> field in initial)
		{
			object value = field.Value;
			field.Key.SetValue(null, value is UnityEngine.Object || value is Delegate ? null : value);
		}
	}

	/// <summary>Steps frames of 20 ms of game time for the given seconds, letting the network thread deliver.</summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f)
		{
			Engine.Step(0.02f);
			Thread.Sleep(1);
		}
	}

	/// <summary>Steps frames until the condition holds; fails after the timeout (game seconds).</summary>
	public static void RunUntil(Func<bool> condition, float timeout = 10, string what = "condition")
	{
		for (float t = 0; t < timeout; t += 0.02f)
		{
			if (condition()) return;
			Engine.Step(0.02f);
			Thread.Sleep(2);
		}
		Assert.Fail("Timed out waiting for " + what + "\n" + Host.Screen());
	}

	/// <summary>Logs in through the start's own connection and waits until the overlay has hidden.</summary>
	public static void LoggedIn()
	{
		RunUntil(() => PlayerProfile.getInstance().GetLevel() > 0 && !AppCanvas.getInstance().imageConnecting.gameObject.activeSelf, 20, "login");
		Run(0.1f);
	}

	public static bool Active(string name)
	{
		return Host.Find(name) != null;
	}

	public static string Text(string name)
	{
		return Host.Find(name).GetComponent<UnityEngine.UI.Text>().text;
	}

	/// <summary>The server stand-in's player for this test's device, made before login to start it elsewhere.</summary>
	public static GameServer.PlayerData Player()
	{
		lock (GameServer.Server.Lock) return GameServer.Server.Player(SystemInfo.deviceUniqueIdentifier);
	}
}
