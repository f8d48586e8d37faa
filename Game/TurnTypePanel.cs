using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Shows whether a side attacks or defends this turn. Flashing marks a player who is still choosing
/// (PlayerBar.ShowThinking) and stops when the choice is made.
/// </summary>
public class TurnTypePanel : MonoBehaviour
{
	private static readonly float ANIMATION_TIME_FLASH = 0.4f;

	public Image imageOffense;
	public Image imageDefense;
	public Text textTurnType;

	private Tween flashOffense;
	private Tween flashDefense;

	public void Refresh(bool offense)
	{
		StopFlashing();
		imageOffense.gameObject.SetActive(offense);
		imageDefense.gameObject.SetActive(!offense);
		textTurnType.text = offense ? "ATTACK" : "DEFEND";
	}

	/// <summary>
	/// Fades the shown image in and out until StopFlashing. Each image's tween is made once, then only
	/// paused and restarted.
	/// </summary>
	public void StartFlashing()
	{
		StopFlashing();
		if (imageOffense.gameObject.activeSelf)
		{
			flashOffense = Flash(imageOffense, flashOffense);
		}
		else
		{
			flashDefense = Flash(imageDefense, flashDefense);
		}
	}

	public void StopFlashing()
	{
		Stop(imageOffense, flashOffense);
		Stop(imageDefense, flashDefense);
	}

	private Tween Flash(Image image, Tween tween)
	{
		if (tween == null) return image.DOFade(0.2f, ANIMATION_TIME_FLASH).SetLoops(-1, LoopType.Yoyo);
		tween.Restart();
		return tween;
	}

	private void Stop(Image image, Tween tween)
	{
		if (tween == null) return;
		tween.Pause();
		image.color = new Color(image.color.r, image.color.g, image.color.b, 1f);
	}
}
