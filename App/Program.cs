// The start: does the host's part of Unity. Builds the first scene, runs the engine stand-in's frame loop in
// real time and reads the player's input on stdin, one command a line (see README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		string scene = args.Length == 2 && args[0] == "--scene" ? args[1] : "MainMenu";
		SceneManager.Builder = Scenes.Build;
		SceneManager.LoadScene(scene);

		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) lines.Add(line);
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double last = 0, waitUntil = 0;
		while (!Application.quitRequested)
		{
			double now = clock.Elapsed.TotalSeconds;
			if (now >= waitUntil && lines.TryTake(out string command))
			{
				waitUntil = now + Run(command.Trim());
			}
			else if (now >= waitUntil && lines.IsCompleted)
			{
				break;
			}
			Engine.Step((float)(now - last));
			last = now;
			Thread.Sleep(16);
		}
		Engine.Quit();
	}

	/// <summary>Runs one command; returns how many seconds to wait before the next.</summary>
	private static double Run(string command)
	{
		string[] words = command.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return 0;
		try
		{
			switch (words[0])
			{
				case "tap": Host.Tap(words[1], words[2], words.Length > 3 ? words[3] : null); break;
				case "type": Host.Type(words[1], command.Substring(Math.Min(command.Length, command.IndexOf(words[1]) + words[1].Length + 1))); break;
				case "key": Input.PressKey(words[1]); Engine.Step(0.02f); Input.ReleaseKey(words[1]); break;
				case "click": Input.Click(); break;
				case "swipe": IT_Gesture.Swiping(new SwipeInfo(Vector2.zero, new Vector2(float.Parse(words[1]), 0))); break;
				case "multitap": IT_Gesture.MultiTap(new Tap()); break;
				case "wait": return double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
				case "screen": Console.Write(Host.Screen()); break;
				case "quit": Application.Quit(); break;
				default: Console.WriteLine("Unknown command: " + words[0]); break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("Command failed: " + (e.InnerException ?? e).Message);
		}
		return 0;
	}
}
