using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A player's speech bubble in battle. The messages are a fixed list both sides share, so only an
/// index goes to the server ("speak") and comes back to the other side ("onMessage").
/// </summary>
public class DialogPanel : MonoBehaviour
{
	private static readonly string[] MESSAGES = { "Hello!", "Good luck!", "Well played!", "Oops!", "Thanks!", "Wow!" };
	private static readonly float TIME_SHOW = 3f;

	public GameObject bubble;
	public Text textMessage;

	/// <summary>
	/// Pops the bubble up with the message; a newer message replaces it and restarts its time. An
	/// index outside the list is ignored.
	/// </summary>
	public void Show(int messageIndex)
	{
		if (messageIndex < 0 || messageIndex >= MESSAGES.Length) return;
		textMessage.text = MESSAGES[messageIndex];
		bubble.SetActive(true);
		bubble.transform.localScale = Vector3.one * 0.5f;
		bubble.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack);
		CancelInvoke("Hide");
		Invoke("Hide", TIME_SHOW);
	}

	/// <summary>
	/// My own bubble: shows the message here and sends it to the other side.
	/// </summary>
	public void Speak(int messageIndex)
	{
		SoundManager.getInstance().PlayClick();
		Show(messageIndex);
		SFX.getInstance().SendGameMessage(messageIndex);
	}

	private void Hide()
	{
		bubble.SetActive(false);
	}
}
