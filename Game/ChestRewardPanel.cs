/*
 * Plays the chest-opening reveal. ShowRewards credits coins, gems, keys and skill cards to the
 * profile at once, logs an analytics event and starts the chest animation. When the chest raises
 * OnOpen, the cards are filled and the first is focused. Each tap focuses the next card and sends
 * the previous one to its summary slot. After the last card, every dismissed card reappears, and
 * one more tap closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class ChestRewardPanel : FullScreenPanel
{
	
	public RewardChest rewardChest;
	public GameObject rewardCardContainer;

	private int counter;
	private RewardCard[] cards;
	private bool ready;

	private int coins;
	private int gems;
	private string skillRewards;

	private bool rewardInfoOn;
	private int focusCounter = 1;

	private int dismissPosX;
	private int distanceBetweenCards;

	private bool appearing;
	private int revealedCount;

	private ChestPackage chestPackage;

	void Start()
	{
		cards = rewardCardContainer.GetComponentsInChildren<RewardCard>();
		// Child order is reversed, so index 0 is the last child.
		System.Array.Reverse(cards);

		Color imageColor = GetComponent<Image>().color;
		// Only the background alpha drops to 0; the colour itself is kept.
		imageColor = new Color(imageColor.r, imageColor.g, imageColor.b, 0f);
		GetComponent<Image>().color = imageColor;

		rewardChest.OnOpen += () => {
			foreach (RewardCard rewardCard in cards)
			{
				rewardCard.Reset();
			}

			counter = 0;

			if (coins > 0)
			{
				cards[counter++].Init(RewardType.COINS, coins);
			}

			if (gems > 0)
			{
				cards[counter++].Init(RewardType.GEMS, gems);
			}

			// Each ';' entry must read 'SKILL,count', and cards must have room for coins, gems and
			// every entry.
			foreach (string skillReward in skillRewards.Split(';'))
			{
				string[] skillRewardsParts = skillReward.Split(',');
				SkillType skillType = Util.ParseEnum<SkillType>(skillRewardsParts[0]);
				int addedCards = int.Parse(skillRewardsParts[1]);
				cards[counter++].Init(skillType, addedCards);
			}

			cards[0].ShowAndFocus();

			distanceBetweenCards = 225;
			if (counter > 5)
			{
				distanceBetweenCards = 175;
			}
			// Summary slots start left of centre and step right by the card gap: 4 cards give -4 *
			// 112 + 90 = -358, then -133, 92, 317.
			dismissPosX = (-counter * (distanceBetweenCards/2)) + 90;
			focusCounter = 1;

			revealedCount = counter;

			ready = true;
		};
	}

	public void ShowRewards(ChestType chestType, string chestKeys, int coins, int gems, string skillRewards)
	{
		SoundManager.getInstance().PlayStarGain();

		Show();
		rewardChest.Show(chestType, true);

		this.coins = coins;
		this.gems = gems;
		this.skillRewards = skillRewards;


		// The profile is credited here, before the reveal plays, so cutting the animation short
		// does not change the totals.
		PlayerProfile.getInstance().SetChestKeys(chestKeys);
		PlayerProfile.getInstance().IncrementCoins(coins);
		PlayerProfile.getInstance().IncrementGems(gems);
		foreach (string skillReward in skillRewards.Split(';'))
		{
			string[] skillRewardsParts = skillReward.Split(',');
			SkillType skillType = Util.ParseEnum<SkillType>(skillRewardsParts[0]);
			int addedCards = int.Parse(skillRewardsParts[1]);
			PlayerProfile.getInstance().GetSkillDict()[skillType].card += addedCards;
		}


		string eventName = "chestOpen";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("chestType", chestType);
		parameters.Add("coins", coins);
		parameters.Add("gems", gems);
		parameters.Add("skillRewards", skillRewards);
		Analytics.CustomEvent(eventName, parameters);
	}

    private void EnableClick()
	{
		GetComponent<Button>().interactable = true;
	}

	public void Clicked()
	{
		if (rewardInfoOn)
		{
			rewardChest.Hide();

			rewardInfoOn = false;

			Hide();
		}
		else if (ready)
		{
			// Once the summary is showing, the next tap closes.
			if (appearing)
			{
				Hide();
				return;
			}

			if (focusCounter < revealedCount)
			{
				cards[focusCounter].ShowAndFocus();
				cards[focusCounter - 1].Dismiss(dismissPosX);
				focusCounter++;
				dismissPosX += distanceBetweenCards;
			}
			else
			{
				appearing = true;

				// The last focused card is dismissed too, then all dismissed cards scale back in
				// 0.25 s apart.
				cards[focusCounter - 1].Dismiss(dismissPosX);

				float delay = 0;
				foreach (RewardCard rewardCard in cards)
				{
					if (rewardCard.GetStatus() == RewardCardStatus.DISMISSED)
					{
						rewardCard.Reappear(delay);
						delay += 0.25f;
					}
				}
			}
		}
	}

	public void Hide()
	{
		// Clearing ready and appearing makes taps do nothing until the next OnOpen.
		appearing = false;
		ready = false;

		foreach (RewardCard rewardCard in cards)
		{
			rewardCard.Reset();
		}
		base.Hide();
	}

	
}
