/*
 * One reward card in the opening reveal, moving through NONE, REVEALED, FOCUSED, DISMISSED and
 * SUMMARY states. Reset parks it 1000 units right of its start. Init fills it as coins, gems or a
 * skill and slides it back. ShowAndFocus pulls it enlarged to the centre. Dismiss flies it off to
 * the left, then jumps it to a summary slot, and Reappear scales it in there. ShowAndFocus and
 * Dismiss act only from the state just before them, so extra taps are ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardCard : MonoBehaviour {
	
	public Image imageCoins;
	public Image imageGems;
	public Image imageSkill;
	public GameObject skillMask;
	public Text textName;
	public Text textAmount;
	public GameObject center;

	private Vector3 posInitial;

	private RewardCardStatus status;
	private int appearPosX;

	void Start()
	{
		posInitial = transform.localPosition;
		Reset();
	}

	public void Init(RewardType rewardType, int reward)
	{
		status = RewardCardStatus.REVEALED;

		Image imageItem = null;
		// Only COINS and GEMS have an image here; skill rewards go through the SkillType overload.
		switch (rewardType)
		{
			case RewardType.COINS:
				imageItem = imageCoins;
				break;
			case RewardType.GEMS:
				imageItem = imageGems;
				break;
		}
		imageItem.gameObject.SetActive(true);

		textName.text = rewardType.ToString();
		textAmount.text = "+" + reward;

		transform.DOLocalMoveX(posInitial.x, .3f);
	}

	public void Init(SkillType skillType, int reward)
	{
		status = RewardCardStatus.REVEALED;

		imageSkill.sprite = SpriteManager.getInstance().GetSprite(skillType).sprite;
		skillMask.gameObject.SetActive(true);

		textName.text = skillType.ToString().Replace('_', ' ');
		textAmount.text = "x" + reward;


		transform.DOLocalMoveX(posInitial.x, .3f);
	}

	public void ShowAndFocus()
	{
		if (status == RewardCardStatus.REVEALED)
		{
			status = RewardCardStatus.FOCUSED;

			textName.enabled = true;
			textAmount.enabled = true;
			// From() makes the amount grow from zero to its current scale, starting 0.3 s in.
			textAmount.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutBack).From().SetDelay(0.3f);

			transform.DOMove(center.transform.position, .5f).SetEase(Ease.OutBack);
			transform.DORotate(Vector3.zero, .5f);
			transform.DOScale(Vector3.one * 1.2f, .5f).OnComplete(PlaySound);
		}
	}

	private void PlaySound()
	{
		SoundManager.getInstance().PlayHardButton();
	}

	public void Dismiss(int posX)
	{
		if (status == RewardCardStatus.FOCUSED)
		{
			status = RewardCardStatus.DISMISSED;

			SoundManager.getInstance().PlayWoosh();

			appearPosX = posX;
			transform.DOScale(Vector3.zero, .5f);
			// Once off screen, MoveToPos drops it at the summary x with y 0, still at scale 0
			// until Reappear.
			transform.DOLocalMoveX(transform.localPosition.x - 1000f, .5f).OnComplete(MoveToPos);
		}
	}

	private void MoveToPos()
	{
		transform.localPosition = new Vector3(appearPosX, 0f, posInitial.z);
	}

	public void Reappear(float delay)
	{
		status = RewardCardStatus.SUMMARY;

		transform.DOScale(Vector3.one * 0.6f, .3f).SetDelay(delay);

		Invoke("PlayAppearSound", delay);
	}

    private void PlayAppearSound()
    {
		SoundManager.getInstance().PlayWoosh();
    }

	public RewardCardStatus GetStatus()
	{
		return status;
	}

	public void Reset()
	{
		status = RewardCardStatus.NONE;

		// Finishes running tweens first, so their end states and callbacks such as MoveToPos land
		// before the reset position below, not after it.
		transform.DOComplete();

		appearPosX = 0;


		textName.enabled = false;
		textAmount.enabled = false;

		imageCoins.gameObject.SetActive(false);
		imageGems.gameObject.SetActive(false);
		skillMask.gameObject.SetActive(false);

		transform.localScale = Vector3.one;
		transform.localPosition = new Vector3(posInitial.x + 1000f, posInitial.y, posInitial.z);
		transform.localRotation = new Quaternion(0, 180f, 0, 0);
	}

}
