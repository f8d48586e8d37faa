using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The daily reward and the quests, from the data the server sent at login (AppManager) and its later
/// quest updates. Claims go to the server; coins and gems come back here through HandleReward, cards
/// through SceneMainMenu.ShowCardReward, and xp through onXpGain.
/// </summary>
public class RewardPanel : FullScreenPanel
{
	public Text[] textDays;
	public Text textDailyStatus;
	public Text[] textQuests;
	public Text textReward;

	public new void Show()
	{
		base.Show();
		textReward.gameObject.SetActive(false);
	}

	/// <summary>
	/// Redrawn every frame while shown: the countdown runs and the quest list follows AppManager.
	/// </summary>
	void Update()
	{
		// The daily reward is ';'-separated "RewardType,amount", one entry per day.
		string[] days = AppManager.getInstance().GetDailyReward().Split(';');
		int nextDay = GetNextDay(days.Length);
		for (int i = 0; i < textDays.Length && i < days.Length; i++)
		{
			if (days[i].Length == 0) continue;
			textDays[i].text = "Day " + (i + 1) + ": " + GetRewardText(days[i].Split(','), 0) + (i == nextDay ? " <" : string.Empty);
		}
		int secondsRemain = GetSecondsToNextDay();
		textDailyStatus.text = secondsRemain > 0 ? "Next reward in " + Util.GetTimerText(secondsRemain) : "Claim Day " + (nextDay + 1);

		// Each quest is "description,progress,goal,RewardType,amount".
		string[] quests = AppManager.getInstance().GetQuestArray().Split(';');
		for (int i = 0; i < textQuests.Length; i++)
		{
			textQuests[i].gameObject.SetActive(i < quests.Length && quests[i].Length > 0);
			if (textQuests[i].gameObject.activeSelf)
			{
				string[] quest = quests[i].Split(',');
				textQuests[i].text = quest[0] + " " + quest[1] + "/" + quest[2] + ": " + GetRewardText(quest, 3);
			}
		}
	}

	private string GetRewardText(string[] parts, int start)
	{
		return parts[start + 1] + " " + Util.ToTitleCase(parts[start]);
	}

	/// <summary>
	/// lastDailyClaim is "" before the first claim, then "day;unixSeconds": the day after it comes
	/// next, a day after that claim.
	/// </summary>
	private int GetNextDay(int dayCount)
	{
		string lastDailyClaim = PlayerProfile.getInstance().GetLastDailyClaim();
		return lastDailyClaim.Length == 0 ? 0 : (int.Parse(lastDailyClaim.Split(';')[0]) + 1) % dayCount;
	}

	private int GetSecondsToNextDay()
	{
		string lastDailyClaim = PlayerProfile.getInstance().GetLastDailyClaim();
		if (lastDailyClaim.Length == 0) return 0;
		return (int)(long.Parse(lastDailyClaim.Split(';')[1]) + 24 * 3600 - Util.GetCurrentTimestamp());
	}

	public void ClickedClaimDaily()
	{
		SoundManager.getInstance().PlayClick();
		int secondsRemain = GetSecondsToNextDay();
		if (secondsRemain > 0)
		{
			NotifyMessage.getInstance().Show("Your next reward is ready in " + Util.GetTimerText(secondsRemain) + ".", false);
		}
		else
		{
			SFX.getInstance().SendClaimDailyReward(GetNextDay(AppManager.getInstance().GetDailyReward().Split(';').Length));
		}
	}

	public void ClickedClaimQuest(int index)
	{
		SoundManager.getInstance().PlayClick();
		string[] quest = AppManager.getInstance().GetQuestArray().Split(';')[index].Split(',');
		if (int.Parse(quest[1]) < int.Parse(quest[2]))
		{
			NotifyMessage.getInstance().Show("Finish the quest first: " + quest[0] + ".", false);
		}
		else
		{
			SFX.getInstance().SendClaimQuestReward(index);
		}
	}

	/// <summary>
	/// Coins and gems are credited here; xp is credited by onXpGain, which follows the reward.
	/// </summary>
	public void HandleReward(RewardComponent component, RewardType rewardType, int index, int amount)
	{
		SoundManager.getInstance().PlayStarGain();

		if (rewardType == RewardType.COINS)
		{
			PlayerProfile.getInstance().IncrementCoins(amount);
		}
		else if (rewardType == RewardType.GEMS)
		{
			PlayerProfile.getInstance().IncrementGems(amount);
		}

		textReward.text = "+" + amount + " " + Util.ToTitleCase(rewardType.ToString());
		textReward.gameObject.SetActive(true);
		textReward.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutBack).From();
	}

	public void Clicked()
	{
		Hide();
	}
}
