// Stand-in for Unity's engine: UnityEngine.Advertisements. The ad "plays" and reports Finished on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
		public string gamerSid;
	}

	public static class Advertisement
	{
		static readonly List<Action<ShowResult>> pending = new List<Action<ShowResult>>();
		/// <summary>The result the stand-in ad reports (tests may change it).</summary>
		public static ShowResult result = ShowResult.Finished;
		public static bool isInitialized { get { return true; } }
		public static bool isShowing { get { return pending.Count > 0; } }
		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }
		public static void Initialize(string gameId, bool testMode = false) { }
		public static void Show() { Show(null, null); }
		public static void Show(string placementId) { Show(placementId, null); }
		public static void Show(ShowOptions options) { Show(null, options); }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement: showing " + (placementId ?? "video"));
			if (options != null && options.resultCallback != null) pending.Add(options.resultCallback);
		}

		internal static void Tick()
		{
			Action<ShowResult>[] now = pending.ToArray();
			pending.Clear();
			foreach (Action<ShowResult> a in now)
			{
				try { a(result); }
				catch (Exception e) { Engine.LogException(e, null); }
			}
		}
		internal static void Clear() { pending.Clear(); result = ShowResult.Finished; }
	}
}
