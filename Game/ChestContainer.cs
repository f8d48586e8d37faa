/*
 * Slides its object horizontally with DOTween: Start records the resting local x, Hide pushes it
 * 250 units further out toward whichever side it rests on, and Show tweens it back there.
 */
using DG.Tweening;
using UnityEngine;

public class ChestContainer : MonoBehaviour {
	public static float ANIMATION_TIME_SHOW = 0.3f;
	public static float ANIMATION_TIME_HIDE = 0.15f;

	private float posInitial;

	private void Start()
	{
		posInitial = transform.localPosition.x;
	}

	public void Show()
	{
		transform.DOLocalMoveX(posInitial, ANIMATION_TIME_SHOW);
	}

	public void Hide()
	{
		float horizontalDisplacement = 250;
		if (posInitial < 0)
		{
			horizontalDisplacement = -horizontalDisplacement;
		}
		transform.DOLocalMoveX(posInitial + horizontalDisplacement, ANIMATION_TIME_HIDE);
	}
}
