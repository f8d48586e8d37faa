using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A dialog box that shows queued messages one at a time. Each click shows the next message, and
/// the click after the last one closes the box.
/// </summary>
public class GameDialog : MonoBehaviour
{
	public Text textMessage;

	private Queue<string> messages = new Queue<string>();

	public void AppendMessage(string message)
	{
		messages.Enqueue(message);
	}

	public void Show()
	{
		gameObject.SetActive(true);
		NextMessage();
	}

	public void Clicked()
	{
		SoundManager.getInstance().PlayClick();
		NextMessage();
	}

	private void NextMessage()
	{
		if (messages.Count > 0)
		{
			textMessage.text = messages.Dequeue();
		}
		else
		{
			Hide();
		}
	}

	private void Hide()
	{
		gameObject.SetActive(false);
	}
}
