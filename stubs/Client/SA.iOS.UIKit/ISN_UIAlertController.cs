// Stand-in for the iOS native alert (SA.iOS.UIKit): Present prints the alert to the console and presses its
// action at once, as a player tapping its only button.
using System;
using System.Collections.Generic;

namespace SA.iOS.UIKit
{
	public enum ISN_UIAlertControllerStyle { Alert }

	public enum ISN_UIAlertActionStyle { Default }

	public class ISN_UIAlertAction
	{
		readonly System.Action action;

		public ISN_UIAlertAction(string title, ISN_UIAlertActionStyle style, System.Action action)
		{
			this.action = action;
		}

		internal void Press()
		{
			if (action != null) action();
		}
	}

	public class ISN_UIAlertController
	{
		readonly string Title, Message;
		readonly List<ISN_UIAlertAction> actions = new List<ISN_UIAlertAction>();

		public ISN_UIAlertController(string title, string message, ISN_UIAlertControllerStyle preferredStyle)
		{
			Title = title;
			Message = message;
		}

		public void AddAction(ISN_UIAlertAction action)
		{
			actions.Add(action);
		}

		public void Present()
		{
			Console.Out.WriteLine("[Alert] " + Title + ": " + Message);
			if (actions.Count > 0) actions[0].Press();
		}
	}

	public static class ISN_UIApplication
	{
		public static void OpenURL(string url)
		{
			Console.Out.WriteLine("[OpenURL] " + url);
		}
	}
}
