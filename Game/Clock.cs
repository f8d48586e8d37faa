/*
 * Ticks a clock hand by rotating it 45° around the pivot every 0.8 s, making a full turn every 6.4
 * s.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour {
	public Image imageClockHand;
	public GameObject pivot;

	private static float TIME_PER_TICK = 0.8f;
	private const float DEGREES_PER_TICK = 45f;

	private float timeCounter;

	void Update()
	{
		timeCounter += Time.deltaTime;

		if (timeCounter >= TIME_PER_TICK)
		{
			// Subtracting keeps the leftover time, so ticks don't drift on uneven frames.
			timeCounter -= TIME_PER_TICK;
			imageClockHand.transform.RotateAround(pivot.transform.position, Vector3.forward, - DEGREES_PER_TICK);
		}
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}


}
