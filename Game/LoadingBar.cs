/*
 * Drives a loading panel whose background image pulses in alpha endlessly and whose fill image
 * grows toward a progress target raised by Increment. While the device reports network
 * reachability, fixed messages advance every five seconds. Show restarts them at the first
 * message, and the last one stays on screen once reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class LoadingBar : MonoBehaviour
{
	public Text textMessage;
	public Image image;
	public Image imageLoading;

	private float timeCounter;

	private readonly static float TIME_PER_MESSAGE = 5f;

	private List<string> messages = new List<string>();
	/// <summary>
	/// Starting at int.MaxValue keeps Update from advancing messages until Show resets the counter.
	/// </summary>
	private int messageCounter = int.MaxValue;
	private float progress = .1f;

	void Awake()
	{
		messages.Add ("Waking up your dragon...");
		messages.Add ("Coffee for you and milk for him...");
		messages.Add ("Reviewing battle strategy...");
		messages.Add ("Going over training exercise...");
		messages.Add ("Taking a break...");
		messages.Add ("Flying away to have some fun...");
		messages.Add ("Returning home for bed time...");
	}

	void Start() {
		Sequence sequence = DOTween.Sequence();
		// -1 loops forever, and Yoyo plays the two fades back and forth.
		sequence.SetLoops(-1, LoopType.Yoyo);
		sequence.Append(image.DOFade(.5f, 2f));
		sequence.Append(image.DOFade(1f, 2f));
	}

	void Update()
	{
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if (messageCounter < messages.Count) {
				timeCounter += Time.deltaTime;
				if (timeCounter >= TIME_PER_MESSAGE) {
					NextMessage();
				}
			}
		}

		// Fill grows one unit per second and can pass the target slightly, e.g. 0.09 plus a 0.05
		// frame gives 0.14 against 0.1.
		if (imageLoading.fillAmount < progress) {
			imageLoading.fillAmount += Time.deltaTime;
		}
	}

	void NextMessage()
	{
		timeCounter = 0;
		textMessage.text = messages[messageCounter++];
	}

	public void Increment(float diff)
	{
		// Caps progress at 1: at 0.9, Increment(0.3) adds only 0.1.
		if (progress + diff > 1f) {
			diff = 1f - progress;
		}
		progress += diff;
	}

	public void Show()
	{
		gameObject.SetActive (true);
		timeCounter = 0;
		messageCounter = 0;
		NextMessage ();
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
}
