using UnityEngine;
using DG.Tweening;

/// <summary>
/// The pointing finger of the tutorial battle over the skill it asks for. It bobs while shown.
/// </summary>
public class TutorialFinger : MonoBehaviour
{
	private static readonly float ANIMATION_DISTANCE = 20f;
	private static readonly float ANIMATION_TIME = 0.4f;

	private Tween tweenBob;

	/// <summary>
	/// The bob tween is made on the first Show, from the resting height, then only restarted.
	/// </summary>
	public void Show()
	{
		gameObject.SetActive(true);
		if (tweenBob == null)
		{
			tweenBob = transform.DOLocalMoveY(transform.localPosition.y + ANIMATION_DISTANCE, ANIMATION_TIME).SetLoops(-1, LoopType.Yoyo);
		}
		else
		{
			tweenBob.Restart();
		}
	}

	public void Hide()
	{
		if (tweenBob != null) tweenBob.Pause();
		gameObject.SetActive(false);
	}
}
