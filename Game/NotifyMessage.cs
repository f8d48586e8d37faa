using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the screen, hidden again after a moment.
/// </summary>
public class NotifyMessage : MonoBehaviour
{
	public const string MESSAGE_MORE_ENERGY = "Not enough energy. Charge up first!";
	public const string MESSAGE_USE_SKILL_LATER = "Follow the tutorial: use this skill later.";
	public const string MESSAGE_HIGHER_LEVEL = "Reach a higher level to unlock this.";

	private const float TIME_SHORT = 2f;
	private const float TIME_LONG = 4f;

	private static NotifyMessage instance;

	public Text textMessage;

	public static NotifyMessage getInstance()
	{
		if (instance == null)
		{
			Object[] objs = FindObjectsOfType(typeof(NotifyMessage));
			if (objs.Length > 1) Debug.Log("More than one instance of NotifyMessage was created");
			instance = (NotifyMessage)objs[0];
		}
		return instance;
	}

	/// <summary>
	/// A long message stays twice as long. A new message replaces the shown one and restarts its time.
	/// </summary>
	public void Show(string message, bool longMessage)
	{
		textMessage.text = message;
		textMessage.gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", longMessage ? TIME_LONG : TIME_SHORT);
	}

	private void Hide()
	{
		textMessage.gameObject.SetActive(false);
	}
}
