/*
 * Drives the main menu's chest slots, store and purchase failures by tapping named scene objects,
 * running simulated time after each tap and checking shown text, logged console output and the
 * PlayerProfile singleton. Each test logs in a fresh player through LogIn, which can first edit
 * the server's player record. Unless a test changes that record, the starting 500 coins, 200 gems
 * and slot keys come from it. Tap, Unlock and Message wrap the recurring steps. A test that flips
 * a static Server flag restores it in a finally block, so later tests start from the defaults.
 */
using System;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// Chest slots, chest reveal, store and card reward, and their error paths, played through
/// the menu that App builds against the server stand-in.
/// </summary>
public class ChestStoreTests
{
	/// <summary>
	/// The starting player holds the first chest in slot 0, and this path goes through that slot's
	/// instantiated chest prefab.
	/// </summary>
	private const string First = "Slot0/ChestFirst(Clone)";

	/// <summary>Loads the menu and logs in a new player, whose server state the change sets first.</summary>
	private static PlayerProfile LogIn(Action<PlayerData> change = null)
	{
		Harness.Load("MainMenu");
		// The edit runs under Server.Lock and before LoggedIn, so the profile that login loads
		// already carries it.
		if (change != null) lock (Server.Lock) change(Harness.Player());
		Harness.LoggedIn();
		return PlayerProfile.getInstance();
	}

	private static void Tap(string name, string method, string arg = null)
	{
		Host.Tap(name, method, arg);
		// Gives the reply and any panel transition 0.4 s of simulated time before the caller
		// asserts.
		Harness.Run(0.4f);
	}

	private static void Unlock(string slot)
	{
		Tap(slot, "ClickedRewardInfo");
		Tap("ChestInfoPanel", "ClickedUnlock");
		// Waits until the slot's clock panel is shown and its timer has text, which happens only
		// once the unlock has taken effect; fails after 5 s with the "countdown" label.
		Harness.RunUntil(() => Harness.Active(slot + "/ClockPanel") && Harness.Text(slot + "/ClockPanel/Timer").Length > 0, 5, "countdown");
	}

	private static string Message()
	{
		// Returns null while the notice is hidden, so an assert on a missing message fails with a
		// plain difference instead of reading stale text.
		return Harness.Active("NotifyMessage/Text") ? Harness.Text("NotifyMessage/Text") : null;
	}

	[Fact]
	public void ChestSlotInfoUnlockWatchAdAndOpen()
	{
		MenuTests.WithLog(log =>
		{
			PlayerProfile p = LogIn();
			// The tutorial stage is forced to 1 after login, and ClickedUnlock below advances it
			// to 2.
			PlayerPrefs.SetInt("TUTORIAL_STAGE", 1);
			Assert.True(Harness.Active("Slot1/ChestEmpty(Clone)"));
			Tap(First, "ClickedRewardInfo");
			Assert.Equal("FIRST CHEST", Harness.Text("RewardInfo/ChestName"));
			Assert.Equal("20", Harness.Text("RewardInfo/AmountCoin"));
			Assert.Equal("0 Hours", Harness.Text("ChestInfoPanel/WaitTime"));
			Assert.Equal("10s", Harness.Text("ButtonUnlock/UnlockTime"));
			Assert.False(Harness.Active("ChestInfoPanel/ButtonBuyNow"));
			// The tutorial dialog appears only after a second has run.
			Harness.Run(1);
			Assert.StartsWith("Go ahead and unlock", Harness.Text("GameDialog/Message"));
			Tap("ChestInfoPanel", "Clicked");
			Tap("GameDialog", "Clicked");
			Assert.False(Harness.Active("GameDialog"));
			Tap("ChestInfoPanel", "ClickedUnlock");
			Assert.Equal(2, p.GetTutorialStage());
			Harness.RunUntil(() => Harness.Active(First + "/ClockPanel/Timer"), 5, "countdown");
			Assert.False(Harness.Active("ChestInfoPanel"));
			// Only the start of the scheduled text is matched, up to "in 1h".
			Assert.Contains("Notification scheduled CHEST_OPEN: First Chest unlocked! (in 1h", log.ToString());

			Tap(First, "ClickedRewardInfo");
			// Once a chest counts down, its info panel offers an ad and a gem purchase, priced at
			// 1 gem here.
			Assert.True(Harness.Active("ChestInfoPanel/ButtonWatchAd") && Harness.Active("ChestInfoPanel/ButtonBuyNow"));
			Assert.Matches("ChestInfoPanel/ClockPanel/InfoTimer: [0-9]+s", Host.Screen());
			Assert.Equal("1", Harness.Text("ButtonBuyNow/Price"));
			Tap("ChestInfoPanel", "ClickedWatchAd");
			ChestPackage chest = Host.Find(First).GetComponent<ChestPackage>();
			Harness.RunUntil(chest.IsReadyToOpen, 5, "ready chest");
			// Finishing early through the ad withdraws the unlock notification scheduled earlier.
			Assert.Contains("Notification removed CHEST_OPEN", log.ToString());
			Tap(First, "ClickedRewardInfo");
			Harness.RunUntil(() => Harness.Active("Slot0/ChestEmpty(Clone)"), 5, "opened chest");
			Assert.True(Harness.Active("ChestRewardPanel"));
			// The chest's drops are credited: 500 plus the 20 shown as AmountCoin gives 520, and
			// 200 gems become 202 because nothing was paid in gems on this path.
			Assert.Equal(520, p.GetCoins());
			Assert.Equal(202, p.GetGems());
			// The opened chest leaves slot 0 empty, so no chest key remains.
			Assert.Equal("NONE;NONE;NONE;NONE", p.GetChestKeys());
		});
	}

	[Fact]
	public void ChestRevealCreditsDropsOpensAndShowsEachCard()
	{
		PlayerProfile p = LogIn();
		Unlock(First);
		Tap(First, "ClickedRewardInfo");
		Tap("ChestInfoPanel", "ClickedBuyNow");
		Harness.RunUntil(() => Harness.Active("ChestRewardPanel"), 5, "reward panel");
		// The same 520 coins as with the ad, but 201 gems, because the 1-gem buy-now price comes
		// off the same 202.
		Assert.Equal(520, p.GetCoins());
		Assert.Equal(201, p.GetGems());
		int cards = 0;
		foreach (SkillInfo skill in p.GetSkillDict().Values) cards += skill.card;
		// The total sums cards over every skill, so it counts cards held before the chest as well
		// as the ones it dropped.
		Assert.Equal(5 * 2 + 4, cards);
		Assert.True(Harness.Active("RewardChest/First"));

		RewardCard[] shown = Host.Find("RewardCards").GetComponentsInChildren<RewardCard>();
		// Child order is reversed so that shown[0] is the card revealed first, as the focus checks
		// below rely on.
		Array.Reverse(shown);
		// The chest's opening animation runs before the first card takes focus.
		Harness.RunUntil(() => shown[0].GetStatus() == RewardCardStatus.FOCUSED, 5, "chest opened");
		Assert.False(Harness.Active("RewardChest/First"));
		Assert.Contains("Card7/Amount: +20", Host.Screen());
		for (int i = 1; i < 5; i++)
		{
			// Each click dismisses the focused card and focuses the next one.
			Tap("ChestRewardPanel", "Clicked");
			Assert.Equal(RewardCardStatus.FOCUSED, shown[i].GetStatus());
			Assert.Equal(RewardCardStatus.DISMISSED, shown[i - 1].GetStatus());
		}
		Assert.Contains("Card6/Amount: +2", Host.Screen());
		Tap("ChestRewardPanel", "Clicked");
		Harness.Run(1.5f);
		// A click after the last card moves all five cards into the summary layout within 1.5 s,
		// shrinking them to about 0.6 scale.
		for (int i = 0; i < 5; i++) Assert.Equal(RewardCardStatus.SUMMARY, shown[i].GetStatus());
		Assert.Equal(0.6f, shown[4].transform.localScale.x, 2);
		Tap("ChestRewardPanel", "Clicked");
		Assert.False(Harness.Active("ChestRewardPanel"));
	}

	[Fact]
	public void StoreSellsChests()
	{
		PlayerProfile p = LogIn();
		Tap("SceneMainMenu", "ClickedShop");
		Assert.Equal("1000 Coins: 10 Gems", Harness.Text("BuyPanel/CoinPackage0"));
		Assert.Equal("80 Gems", Harness.Text("BuyPanel/GemPackage0"));
		// Buying coins for gems is played in Job02, where the top bar follows it.

		Assert.Equal("20", Harness.Text("BuyCommon/Cost"));
		Tap("BuyCommon", "Clicked");
		Assert.Equal("COMMON CHEST", Harness.Text("RewardInfo/ChestName"));
		Assert.True(Harness.Active("ChestInfoPanel/ButtonBuyNow"));
		Assert.False(Harness.Active("ChestInfoPanel/ButtonUnlock"));
		Assert.Equal("20", Harness.Text("ButtonBuyNow/Price"));
		Tap("ChestInfoPanel", "ClickedBuyNow");
		Harness.RunUntil(() => Harness.Active("ChestRewardPanel"), 5, "reward panel");
		Assert.True(Harness.Active("RewardChest/Common"));
		// 530 against the starting 500 is the common chest's coin drop. 181 is 200 gems less the
		// 20 price, plus one gem the chest dropped.
		Assert.Equal(530, p.GetCoins());
		Assert.Equal(181, p.GetGems());
		// A bought chest opens at once and takes no slot, so the key list is unchanged from login.
		Assert.Equal("FIRST;NONE;NONE;NONE", p.GetChestKeys());
	}

	[Fact]
	public void BoughtCardsShowHalfASecondLaterAndAreOnTheSkill()
	{
		PlayerProfile p = LogIn();
		Tap("SceneMainMenu", "ClickedShop");
		// Host.Tap is called directly so no fixed wait runs, which keeps the half-second timing
		// below measurable.
		Host.Tap("BuyPanel", "ClickedBuyCard", "FIRE");
		Harness.RunUntil(() => Harness.Active("CardRewardPanel"), 5, "card reward");
		// The card's amount is not yet shown 0.2 s after the panel opens, and is shown by 0.6 s.
		Harness.Run(0.2f);
		Assert.DoesNotContain("RewardCard/Amount", Host.Screen());
		Harness.Run(0.4f);
		Assert.Contains("CardRewardPanel/RewardCard/Amount: x10", Host.Screen());
		Assert.Contains("CardRewardPanel/RewardCard/Name: FIRE", Host.Screen());
		// FIRE goes from its starting 2 cards to 12 and coins from 500 to 300, so the ten cards
		// cost 200 coins.
		Assert.Equal(12, p.GetSkillDict()[SkillType.FIRE].card);
		Assert.Equal(300, p.GetCoins());
		Tap("CardRewardPanel", "Clicked");
		Assert.False(Harness.Active("CardRewardPanel"));
	}

	[Fact]
	public void Errors_NotEnoughCoinsOrGemsShowsTheMessage()
	{
		// Both balances start at zero, so both the gem-priced coin package and the coin-priced
		// card are refused.
		PlayerProfile p = LogIn(d => { d.Coins = 0; d.Gems = 0; });
		Tap("SceneMainMenu", "ClickedShop");
		Tap("BuyPanel", "ClickedBuyCoin", "0");
		Assert.Equal("Not enough Gems for the purchase.", Message());
		Tap("BuyPanel", "ClickedBuyCard", "FIRE");
		Assert.Equal("Not enough Coins for the purchase.", Message());
		Assert.False(Harness.Active("CardRewardPanel"));
		// The refused card purchase leaves FIRE at its starting 2 cards.
		Assert.Equal(2, p.GetSkillDict()[SkillType.FIRE].card);
		Assert.Equal(0, p.GetCoins() + p.GetGems());
	}

	[Fact]
	public void Errors_AnotherChestUnlockingOffersOnlyBuyNow()
	{
		// Slot 1 holds a common chest while the first chest in slot 0 is unlocked below.
		LogIn(d => d.ChestKeys = new string[] { "FIRST", "COMMON", "NONE", "NONE" });
		Unlock(First);
		Tap("Slot1/ChestCommon(Clone)", "ClickedRewardInfo");
		Assert.Equal("3 Hours", Harness.Text("ChestInfoPanel/WaitTime"));
		Assert.Equal("12", Harness.Text("ButtonBuyNow/Price"));
		// The common chest is not counting down, so no info timer is shown and only the gem
		// purchase is offered.
		Assert.DoesNotContain("InfoTimer", Host.Screen());
		Assert.True(Harness.Active("ChestInfoPanel/ButtonBuyNow"));
		foreach (string button in new string[] { "ButtonUnlock", "ButtonWatchAd", "ButtonOpen" })
			Assert.False(Harness.Active("ChestInfoPanel/" + button), button);
	}

	[Fact]
	public void Errors_AdHourlyLimitShowsTheMessage()
	{
		LogIn(d => d.ChestKeys = new string[] { "COMMON", "NONE", "NONE", "NONE" });
		const string common = "Slot0/ChestCommon(Clone)";
		Unlock(common);
		for (int ad = 1; ad <= 3; ad++)
		{
			// Each ad is detected by AppManager's unlocked-chest value changing from what it was
			// before the tap.
			string unlocked = AppManager.getInstance().GetChestUnlocked();
			Tap(common, "ClickedRewardInfo");
			Tap("ChestInfoPanel", "ClickedWatchAd");
			Harness.RunUntil(() => AppManager.getInstance().GetChestUnlocked() != unlocked, 5, "ad " + ad);
		}
		Tap(common, "ClickedRewardInfo");
		Tap("ChestInfoPanel", "ClickedWatchAd");
		// The fourth ad within the hour is refused, and the info panel stays open.
		Assert.Equal("Hourly Limit Reached!", Message());
		Assert.True(Harness.Active("ChestInfoPanel"));
		Harness.Run(1);
		// After a second the buy-now price reads 6, half the 12 shown for an untouched common
		// chest, because the three ads shortened the timer.
		Assert.Equal("6", Harness.Text("ButtonBuyNow/Price"));
	}

	[Fact]
	public void Errors_UnpaidGemPurchaseGrantsNothingAndShowsTheError_PaidGrantsGems()
	{
		PlayerProfile p = LogIn();
		Tap("SceneMainMenu", "ClickedShop");
		try
		{
			MenuTests.WithLog(log =>
			{
				Host.Tap("BuyPanel", "ClickedBuyGem", "0");
				// With BillingPaid off the purchase fails with a BILLING error in the log. The
				// extra 0.5 s gives any wrongly granted effect time to show.
				Harness.RunUntil(() => log.ToString().Contains("[Error] onError: BILLING"), 5, "billing error");
				Harness.Run(0.5f);
			});
			Assert.Equal(200, p.GetGems());
			Assert.False(Harness.Active("BuyPanel/BuyEffect"));
			// From here the billing succeeds. The finally block resets this static flag so later
			// tests see it off again.
			Server.BillingPaid = true;
			Tap("BuyPanel", "ClickedBuyGem", "0");
			Harness.RunUntil(() => Harness.Active("BuyPanel/BuyEffect"), 5, "gems effect");
			Assert.Equal("+80 Gems", Harness.Text("BuyPanel/BuyEffect"));
			// The 80 gems match the package's label and come on top of the starting 200.
			Assert.Equal(280, p.GetGems());
		}
		finally
		{
			Server.BillingPaid = false;
		}
	}
}
