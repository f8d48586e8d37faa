// Stand-in for Unity's engine: UnityEngine.Analytics (events are only logged).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		/// <summary>
		/// Returns void here; Unity's version returns an AnalyticsResult.
		/// </summary>
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			StringBuilder sb = new StringBuilder("Analytics: " + customEventName);
			foreach (KeyValuePair<string, object> kv in eventData) sb.Append(" " + kv.Key + "=" + kv.Value);
			Debug.Log(sb.ToString());
		}
	}
}
