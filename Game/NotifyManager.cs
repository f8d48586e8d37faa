using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stands in for the device's local notifications: one scheduled notification per type, kept
/// with its due time and logged.
/// </summary>
public class NotifyManager : MonoBehaviour
{
	public enum NotifyType { CHEST_OPEN, DAILY_REWARD }

	private static NotifyManager instance;

	private Dictionary<NotifyType, string> scheduled = new Dictionary<NotifyType, string>();

	public static NotifyManager getInstance()
	{
		if (instance == null)
		{
			Object[] objs = FindObjectsOfType(typeof(NotifyManager));
			if (objs.Length > 1) Debug.Log("More than one instance of NotifyManager was created");
			instance = (NotifyManager)objs[0];
		}
		return instance;
	}

	/// <summary>
	/// Replaces any notification of the same type.
	/// </summary>
	public void ScheduleNotification(NotifyType type, string text, int hours)
	{
		scheduled[type] = text + " (in " + hours + "h, at " + (Util.GetCurrentTimestamp() + hours * 3600) + ")";
		Debug.Log("Notification scheduled " + type + ": " + scheduled[type]);
	}

	public void RemoveScheduledNotification(NotifyType type)
	{
		if (scheduled.Remove(type)) Debug.Log("Notification removed " + type);
	}
}
