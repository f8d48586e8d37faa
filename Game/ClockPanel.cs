/*
 * Shows or hides the countdown panel and writes a remaining-seconds value as timer text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockPanel : MonoBehaviour {
	public Text textSecondsRemain;

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

    public void SetTimeRemain(int remain)
    {
		textSecondsRemain.text = Util.GetTimerText(remain);
    }
}
