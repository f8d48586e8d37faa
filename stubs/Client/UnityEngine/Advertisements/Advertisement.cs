// Stand-in for Unity's engine: UnityEngine.Advertisements. The ad "plays" and reports Finished on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static readonly List<Action<ShowResult>> pending = new List<Action<ShowResult>>();
		/// <summary>
		/// The placementId is only logged, and the callback always gets Finished, never Skipped or
		/// Failed, whatever the placement.
		/// </summary>
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement: showing " + placementId);
			if (options != null && options.resultCallback != null) pending.Add(options.resultCallback);
		}

		internal static void Tick()
		{
			Action<ShowResult>[] now = pending.ToArray();
			pending.Clear();
			foreach (Action<ShowResult> a in now)
			{
				try { a(ShowResult.Finished); }
				catch (Exception e) { Engine.LogException(e, null); }
			}
		}
		internal static void Clear() { pending.Clear(); }
	}
}
