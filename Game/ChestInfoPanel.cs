/*
 * Full-screen detail view for one chest, opened either for a chest the player owns (ChestPackage)
 * or for one on sale (ChestBuyPackage), where the matching ShowRewardInfo stores one and nulls the
 * other. Rewards and wait time come from the arena table entry for the player's arena level.
 * Refresh picks the action buttons from the chest's state. While an owned chest is unlocked,
 * Update overrides this each frame from the shared unlock record: pay or watch an ad during the
 * countdown, and Open once it ends. Button handlers send the choice as requests and close the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;
using System;

public class ChestInfoPanel : FullScreenPanel {
	public RewardChest rewardChest;
	public RewardInfo rewardInfo;
	public Text textWaitTime;
	public Button buttonBuyNow;
	public Button buttonWatchAd;
	public Button buttonOpen;
	public ButtonUnlock buttonUnlock;
	public Image imageGems;
	public Text textGems;
	public Text textTimer;
	public ClockPanel clockPanel;
	public GameDialog gameDialog;

	private int counter;

	private int coins;
	private int gems;
	private int cards;
	private string skillRewards;

	private ChestPackage chestPackage;
	private ChestBuyPackage chestBuyPackage;

	private void Update()
	{
		// The unlock record has the form 'index;endTimestamp', so field 1 minus now is the time
		// left, which is negative once the end has passed.
		if (chestPackage != null && chestPackage.IsUnlocked())
		{
			string chestUnlocked = AppManager.getInstance().GetChestUnlocked();
			if (!chestUnlocked.Equals(string.Empty))
			{
				int secondsRemain = (int) (long.Parse(chestUnlocked.Split(';')[1]) - Util.GetCurrentTimestamp());
				if (secondsRemain > 0)
				{
					textTimer.text = Util.GetTimerText(secondsRemain);
					textGems.text = GetGemsCost(secondsRemain).ToString();


					clockPanel.Show();

					buttonBuyNow.gameObject.SetActive(true);
					// Shifted to x -125 to sit beside the watch-ad button; Refresh puts it back at
					// 0 when it shows alone.
					buttonBuyNow.GetComponent<RectTransform>().anchoredPosition = new Vector2(-125, buttonBuyNow.GetComponent<RectTransform>().anchoredPosition.y);
					buttonWatchAd.gameObject.SetActive(true);
					buttonOpen.gameObject.SetActive(false);
				}
				else
				{
					clockPanel.Hide();
					textTimer.text = string.Empty;

					buttonBuyNow.gameObject.SetActive(false);
					buttonWatchAd.gameObject.SetActive(false);
					buttonOpen.gameObject.SetActive(true);
				}
			}
		}
	}

	private int GetGemsCost(int seconds)
	{
		// One gem per started 15 minutes: 900 s costs 1, 901 s costs 2, 0 s costs 0.
		return Mathf.CeilToInt(seconds / 900f);
	}
	
	public void ShowRewardInfo(ChestPackage chestPackage)
	{
		Show();

		this.chestPackage = chestPackage;
		this.chestBuyPackage = null;

		// Arena levels count from 1 while the table counts from 0, so level 1 reads entry 0.
		JSONNode arenaInfo = AppManager.getInstance().GetArenaInfo()[PlayerProfile.getInstance().GetArenaLevel() - 1];
		JSONNode chestInfo = arenaInfo[chestPackage.chestType.ToString()];
		int coins = int.Parse(chestInfo["coins"]);
		int gems = int.Parse(chestInfo["gems"]);
		cards = int.Parse(chestInfo["cards"]);
		int waitTime = int.Parse(chestInfo["waitTime"]);

		rewardChest.Show(chestPackage.chestType, false);

		rewardInfo.gameObject.SetActive(true);
		rewardInfo.Init(chestPackage.chestType, coins, gems, cards);

		// Integer division gives whole hours: 7200 s shows 2, 5400 s shows 1.
		textWaitTime.text = waitTime / 3600 + " Hours";

		Refresh();

		if (PlayerProfile.getInstance().GetTutorialStage() == 1)
		{
			// Invoked by name, so renaming ShowTutorialMessage silently stops the hint.
			Invoke("ShowTutorialMessage", 1f);
		}
	}

	public void ShowRewardInfo(ChestBuyPackage chestBuyPackage)
	{
		Show();

		this.chestPackage = null;
		this.chestBuyPackage = chestBuyPackage;

		JSONNode arenaInfo = AppManager.getInstance().GetArenaInfo()[PlayerProfile.getInstance().GetArenaLevel() - 1];
		JSONNode chestInfo = arenaInfo[chestBuyPackage.chestType.ToString()];
		int coins = int.Parse(chestInfo["coins"]);
		int gems = int.Parse(chestInfo["gems"]);
		cards = int.Parse(chestInfo["cards"]);
		int waitTime = int.Parse(chestInfo["waitTime"]);

		rewardChest.Show(chestBuyPackage.chestType, false);

		rewardInfo.gameObject.SetActive(true);
		rewardInfo.Init(chestBuyPackage.chestType, coins, gems, cards);

		Refresh();
	}

	private void ShowTutorialMessage()
	{
		gameDialog.AppendMessage("Go ahead and unlock the reward chest using the key you just won.");
		gameDialog.Show();
	}


	public void Refresh()
	{
		buttonBuyNow.gameObject.SetActive(false);
		buttonWatchAd.gameObject.SetActive(false);
		buttonOpen.gameObject.SetActive(false);
		buttonUnlock.gameObject.SetActive(false);
		textWaitTime.gameObject.SetActive(true);
		clockPanel.Hide();


		// Every control was just hidden; the branches below switch back on only what fits the
		// chest's state.
		if (chestPackage != null)
		{
			if (chestPackage.IsUnlocked())
			{
				// Unlocked chest: its countdown and open buttons are left to Update.
				textWaitTime.gameObject.SetActive(false);
			}
			else if (AppManager.getInstance().GetChestUnlocked().Equals(string.Empty))
			{
				// No chest is unlocking anywhere, so this one may start.
				buttonUnlock.gameObject.SetActive(true);
				buttonUnlock.Init(chestPackage.chestType);
			}
			else
			{
				// Another chest holds the unlock record, so the only choice is paying to open now,
				// priced from the full wait time, e.g. 3600 s costs 4 gems.
				buttonBuyNow.gameObject.SetActive(true);
				buttonBuyNow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, buttonBuyNow.GetComponent<RectTransform>().anchoredPosition.y);
				JSONNode arenaInfo = AppManager.getInstance().GetArenaInfo()[PlayerProfile.getInstance().GetArenaLevel() - 1];
				JSONNode chestInfo = arenaInfo[chestPackage.chestType.ToString()];
				textGems.text = GetGemsCost(int.Parse(chestInfo["waitTime"])).ToString();
			}
		}
		else if (chestBuyPackage != null)
		{
			textWaitTime.gameObject.SetActive(false);
			buttonBuyNow.gameObject.SetActive(true);
			buttonBuyNow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, buttonBuyNow.GetComponent<RectTransform>().anchoredPosition.y);
			textGems.text = chestBuyPackage.GetCost().ToString();
		}


	}

	public void Hide()
	{
		rewardChest.Hide();

		base.Hide();
	}

	public void ClickedUnlock()
	{
		SoundManager.getInstance().PlayClick();

		SFX.getInstance().SendUnlockChestRequest(chestPackage.GetChestIndex());

		Hide();

		// Unlocking completes tutorial stage 1, which also lets Clicked close the panel again.
		if (PlayerProfile.getInstance().GetTutorialStage() == 1)
		{
			PlayerProfile.getInstance().IncrementTutorialStage();
		}
	}

	public void ClickedBuyNow()
	{
		SoundManager.getInstance().PlayClick();

		Hide();

		if (chestPackage != null)
		{
			SFX.getInstance().SendOpenChestRequest(chestPackage.GetChestIndex(), chestPackage.chestType, false);
		}
		else if (chestBuyPackage != null)
		{
			// A bought chest has no slot, so index -1 and the true flag mark it as a purchase.
			SFX.getInstance().SendOpenChestRequest(-1, chestBuyPackage.chestType, true);
		}
	}

	public void ClickedWatchAd()
	{
		SoundManager.getInstance().PlayClick();

		if (PlayerProfile.getInstance().CanWatchAd())
		{
			Hide();
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			// The reward is requested only in HandleShowResult when the ad finishes; skips and
			// failures are just logged.
			Advertisement.Show("rewardedVideo", options);
		}
		else
		{
			NotifyMessage.getInstance().Show("Hourly Limit Reached!", false);
		}
	}

	void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			Debug.Log("ShowAd Finished");
			SFX.getInstance().SendWatchedAdRequest();
		}
		else if (result == ShowResult.Skipped)
		{
			Debug.Log("ShowAd Skipped");
		}
		else if (result == ShowResult.Failed)
		{
			Debug.LogError("ShowAd Failed");
		}
	}

	public void Clicked()
	{
		// During tutorial stage 1 a background tap does not close the panel, keeping the player on
		// the unlock step.
		if (PlayerProfile.getInstance().GetTutorialStage() != 1)
		{
			Hide();
		}
	}

	public void ClickedCardInfo()
	{
		// cards holds the count from the last ShowRewardInfo call.
		NotifyMessage.getInstance().Show(cards + " cards divided among a few skills. Every unlocked skill has an equal chance of being selected.", true);
	}
}
