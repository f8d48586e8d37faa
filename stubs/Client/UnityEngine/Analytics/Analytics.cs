// Stand-in for Unity's engine: UnityEngine.Analytics (events are only logged).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName)
		{
			return CustomEvent(customEventName, null);
		}
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			StringBuilder sb = new StringBuilder("Analytics: " + customEventName);
			if (eventData != null)
				foreach (KeyValuePair<string, object> kv in eventData) sb.Append(" " + kv.Key + "=" + kv.Value);
			Debug.Log(sb.ToString());
			return AnalyticsResult.Ok;
		}
	}
}
