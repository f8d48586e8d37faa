/*
 * One chest slot in the store: it raises OnClick with its type when tapped and remembers its slot
 * index and whether it is the chest being unlocked. While unlocked, Update reads the shared
 * 'index;endTimestamp' record to show the countdown and gem price, then turns the slot green and
 * starts an endless shake once time runs out. The green colour doubles as the ready-to-open flag
 * that the store checks on tap.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class ChestPackage : MonoBehaviour {
	public delegate void OnClickEvent(ChestType chestType);
	public event OnClickEvent OnClick;

	public ChestType chestType;
	public ChestRewardPanel chestRewardPanel;
	public Text textName;
	public Image imageChest;
	public Text textTimer;
	public ClockPanel clockPanel;
	public Image imageGems;
	public Text textGems;

	private bool unlocked;
	private int chestIndex;

	private const string rewardZoneId = "rewardedVideo";

	private void Update()
	{
		if (unlocked)
		{
			string chestUnlocked = AppManager.getInstance().GetChestUnlocked();
			if (!chestUnlocked.Equals(string.Empty))
			{
				int secondsRemain = (int) (long.Parse(chestUnlocked.Split(';')[1]) - Util.GetCurrentTimestamp());
				if (secondsRemain > 0)
				{


					textTimer.text = Util.GetTimerText(secondsRemain);
					// Whole 15-minute blocks plus one: 1000 s gives 1 + 1 = 2 gems.
					textGems.text = ((secondsRemain / 900) + 1).ToString();


					clockPanel.Show();

					imageGems.gameObject.SetActive(true);
					textGems.gameObject.SetActive(true);

					GetComponent<Image>().color = Color.yellow;
				}
				else if (!IsReadyToOpen())
				{
					// Setting green first makes IsReadyToOpen true from the next frame, so this
					// branch and its looping shake sequence run only once.
					GetComponent<Image>().color = Color.green;

					clockPanel.Hide();
					textTimer.text = string.Empty;


					imageGems.gameObject.SetActive(false);
					textGems.gameObject.SetActive(false);


					Sequence sequence = DOTween.Sequence();
					sequence.SetLoops(-1, LoopType.Restart);
					sequence.Append(imageChest.transform.DOShakeRotation(.5f, 10f, 10, 90));
					sequence.AppendInterval(1f);
				}
			}
		}
	}

	public void Init(int chestIndex)
	{
		this.chestIndex = chestIndex;
	}

	public void Refresh()
	{
		// The slot stays visible only while the profile still holds a key for this chest type.
		gameObject.SetActive(PlayerProfile.getInstance().HasChestKey(chestType));
	}

	public void ShowBonus(string chestKeys, int coins, int gems, string skillRewards)
	{
		SoundManager.getInstance().PlayGemsSpent();

		Refresh();
		clockPanel.Hide();
		chestRewardPanel.ShowRewards(chestType, chestKeys, coins, gems, skillRewards);
	}

	public void ClickedRewardInfo()
	{
		SoundManagerMain.getInstance().PlayClickChest();

		if (OnClick != null) {
			OnClick(chestType);
		}
	}

	public bool IsReadyToOpen()
	{
		return GetComponent<Image>().color == Color.green;
	}

	public void SetUnlocked()
	{
		unlocked = true;
	}

	public bool IsUnlocked()
	{
		return unlocked;
	}

	public int GetChestIndex()
	{
		return chestIndex;
	}
}
