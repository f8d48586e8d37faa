/*
 * Runs the main menu end to end against the in-process server: login, top bar, rewards, skills,
 * history, customizing, profile, settings, the connecting overlay and login failures. Each step
 * taps a named object and then runs simulated time, either a fixed wait (Tap) or until a condition
 * on the profile or scene holds plus a short settle (TapUntil). Server-side player data is edited
 * through Harness.Player() between Load and LoggedIn, so login picks it up. WithLog captures
 * console output, where logged lines, alerts and scheduled notifications are checked. The test
 * that changes static Server settings restores them in a finally block.
 */
using System;
using System.IO;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The menu (login, top bar, rewards, skills, history, customizing, profile, settings, overlay) through the
/// start's own scenes against the in-process server stand-in, then the login's error paths.
/// </summary>
public class MenuTests
{
	static void Tap(string name, string method, string arg = null)
	{
		Host.Tap(name, method, arg);
		// Half a second of simulated time lets local panel changes play out before the next
		// assert.
		Harness.Run(0.5f);
	}

	static void TapUntil(string name, string method, string arg, Func<bool> reply)
	{
		Host.Tap(name, method, arg);
		// Fails after 10 s, labelled with the object and method. The extra 0.6 s lets effects
		// shown after the reply appear.
		Harness.RunUntil(reply, 10, name + " " + method);
		Harness.Run(0.6f);
	}

	/// <summary>Plays with the console (Debug output, as the start prints it) read into the log.</summary>
	internal static void WithLog(Action<StringWriter> play)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// TextWriter.Synchronized puts each write to the log behind a lock. The previous writer is
		// restored even when play throws, so a failing test leaves the console as it was.
		Console.SetOut(TextWriter.Synchronized(log));
		try { play(log); }
		finally { Console.SetOut(console); }
	}

	[Fact]
	public void ConnectsLogsInAndLoadsTheProfile()
	{
		WithLog(log =>
		{
			Harness.Load("MainMenu");
			Harness.Run(0.02f);
			// Within the first frames, the connecting image and the first loading message are up.
			Assert.True(AppCanvas.getInstance().imageConnecting.gameObject.activeSelf);
			Assert.Equal("Waking up your dragon...", Harness.Text("LoadingBar/TextMessage"));
			Harness.LoggedIn();
			Assert.False(Harness.Active("LoadingBar"));
			// The fill check requires only some progress, more than 0.2.
			Assert.True(AppCanvas.getInstance().loadingBar.imageLoading.fillAmount > 0.2f);
			Assert.Equal("500", Harness.Text("TopBar/Coins"));
			Assert.Equal("200", Harness.Text("TopBar/Gems"));
			Assert.Equal("FIRST CHEST", Harness.Text("Slot0/ChestFirst(Clone)/Name"));
			Assert.True(Harness.Active("Slot3/ChestEmpty(Clone)"));
			Assert.True(PlayerProfile.getInstance().GetSkillDict()[SkillType.ATTACK].IsUnlocked());
			Assert.DoesNotContain("onHeartbeat", log.ToString());
			// No heartbeat is logged right after login, and one has been logged by 15.2 s.
			Harness.Run(15.2f);
			Assert.Contains("onHeartbeat", log.ToString());
		});
	}

	[Fact]
	public void TopBarFollowsTheProfile()
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
		Assert.Equal("0/50", Harness.Text("TopBar/Xp"));
		Assert.Equal("1", Harness.Text("TopBar/Level"));
		Tap("SceneMainMenu", "ClickedShop");
		// Coin package 0 turns 10 gems into 1000 coins: coins go from 500 to 1500 and gems from
		// 200 to 190.
		TapUntil("BuyPanel", "ClickedBuyCoin", "0", () => PlayerProfile.getInstance().GetCoins() == 1500);
		Assert.Equal("+1000 Coins", Harness.Text("BuyPanel/BuyEffect"));
		Assert.Equal("1500", Harness.Text("TopBar/Coins"));
		Assert.Equal("190", Harness.Text("TopBar/Gems"));
	}

	[Fact]
	public void DailyRewardAndQuests()
	{
		WithLog(log =>
		{
			Harness.Load("MainMenu");
			// Quest 0 is marked complete on the server before login, so it can be claimed.
			Harness.Player().Quests[0].Progress = 1;
			Harness.LoggedIn();
			Tap("SceneMainMenu", "ClickedRewards");
			// The trailing < marks the day that can be claimed.
			Assert.Equal("Day 1: 100 Coins <", Harness.Text("RewardPanel/Day1"));
			Assert.Equal("Claim Day 1", Harness.Text("DailyStatus"));
			Assert.Equal("Win a battle 1/1: 100 Coins", Harness.Text("Quest1"));

			TapUntil("RewardPanel", "ClickedClaimDaily", null, () => PlayerProfile.getInstance().GetCoins() == 600);
			Assert.Equal("+100 Coins", Harness.Text("RewardEffect"));
			Assert.Equal("600", Harness.Text("TopBar/Coins"));
			Assert.StartsWith("Next reward in", Harness.Text("DailyStatus"));
			Assert.Contains("Notification scheduled DAILY_REWARD: Your daily reward is here!", log.ToString());
			// A second claim on the same day is refused with the wait notice.
			Tap("RewardPanel", "ClickedClaimDaily");
			Assert.StartsWith("Your next reward is ready in", Harness.Text("NotifyMessage/Text"));

			TapUntil("RewardPanel", "ClickedClaimQuest", "0", () => PlayerProfile.getInstance().GetCoins() == 700);
			// Claiming quest 0 pays 100 coins, taking 600 to 700, and the next quest moves up into
			// the first quest line.
			Assert.Equal("Play 3 battles 0/3: 5 Gems", Harness.Text("Quest1"));
			Tap("RewardPanel", "ClickedClaimQuest", "1");
			// Quest 1 is not finished, so its claim is refused with its goal named.
			Assert.Equal("Finish the quest first: Complete 2 lessons.", Harness.Text("NotifyMessage/Text"));
		});
	}

	[Fact]
	public void SkillUpgradeAndLevelUp()
	{
		Harness.Load("MainMenu");
		// 46 XP of the 50 needed, so the upgrade's 4 XP reaches level 2 exactly.
		Harness.Player().Xp = 46;
		Harness.LoggedIn();
		Tap("SceneMainMenu", "ClickedSkill", "ATTACK");
		Assert.Equal("Level 1", Harness.Text("SkillLevel"));
		Assert.Equal("2/2", Harness.Text("SkillCards"));
		Assert.Equal("10", Harness.Text("SkillDamage"));

		TapUntil("SkillInfoPanel", "ClickedUpgrade", null, () => PlayerProfile.getInstance().GetLevel() == 2);
		Assert.Equal("Level 2", Harness.Text("SkillLevel"));
		Assert.Equal("0/4", Harness.Text("SkillCards"));
		Assert.Equal("11", Harness.Text("SkillDamage"));
		Assert.Equal("+4 XP", Harness.Text("XPGain"));
		// The upgrade costs 5 coins and uses both cards. The next level needs 4 cards, and damage
		// goes from 10 to 11.
		Assert.Equal("495", Harness.Text("TopBar/Coins"));
		Assert.Equal("0/100", Harness.Text("TopBar/Xp"));
		Assert.Equal("2", Harness.Text("TopBar/Level"));
		Assert.Equal("2", Harness.Text("NewLevel"));
		Assert.Equal("110", Harness.Text("NewHP"));
		Assert.Equal("+10", Harness.Text("HPBonus"));
		// Level 2 raises HP by 10, from 100 to 110, and unlocks POWER_FIRE.
		Assert.Equal(110, PlayerProfile.getInstance().GetHP());
		Assert.True(PlayerProfile.getInstance().GetSkillDict()[SkillType.POWER_FIRE].IsUnlocked());

		Tap("SkillInfoPanel", "ClickedUpgrade");
		// With 0 of 4 cards, a second upgrade is refused.
		Assert.Equal("Not enough cards to upgrade.", Harness.Text("NotifyMessage/Text"));
	}

	[Fact]
	public void BattleHistory()
	{
		Harness.Load("MainMenu");
		Harness.Player().AddBattle("Bot", "WIN", 30);
		Harness.LoggedIn();
		TapUntil("SceneMainMenu", "ClickedBattleHistory", null, () => Harness.Active("BattleHistoryPanel"));
		// Each row is opponent, result and value separated by two spaces and ended by a newline.
		Assert.Equal("Bot  WIN  30\n", Harness.Text("BattleHistory"));
	}

	[Fact]
	public void CustomizeTheDragon()
	{
		Harness.Load("MainMenu");
		// At level 3, white is allowed while grey asks for a higher level.
		Harness.Player().Level = 3;
		Harness.LoggedIn();
		PlayerProfile profile = PlayerProfile.getInstance();
		Tap("SceneMainMenu", "ClickedCustomize");
		Tap("CustomizePanel", "ClickedSkinType", "ButtonHead");
		Tap("ColorSelector", "ClickedSkin", "ColorGREY");
		Assert.Equal(NotifyMessage.MESSAGE_HIGHER_LEVEL, Harness.Text("NotifyMessage/Text"));
		// A skin reads as its type and colour joined by a semicolon.
		Assert.Equal("0;DEFAULT", profile.GetSkin(SkinType.HEAD));
		Tap("ColorSelector", "ClickedSkin", "ColorWHITE");
		Assert.Equal("0;WHITE", profile.GetSkin(SkinType.HEAD));

		// A locked type is previewed with its buy button, then bought with gems and chosen.
		Tap("Type1", "ClickedSkinType");
		// Tapping a locked type previews it on the dragon without changing the saved skin.
		Assert.True(Harness.Active("DragonHeadC"));
		Assert.Equal("0;WHITE", profile.GetSkin(SkinType.HEAD));
		Assert.True(Harness.Active("Type1/Buy"));
		// Type 1 costs 50 gems, taking 200 to 150; the effect below costs 75, taking 150 to 75.
		TapUntil("Type1", "ClickedBuy", null, () => profile.GetGems() == 150);
		Tap("Type1", "ClickedSkinType");
		Assert.Equal("1;WHITE", profile.GetSkin(SkinType.HEAD));

		Tap("CustomizePanel", "ClickedSkinEffect", "ButtonEffect");
		Assert.False(Harness.Active("ColorSelector"));
		Tap("Effect1", "ClickedEffect");
		Assert.True(Harness.Active("Effect1/Buy"));
		TapUntil("Effect1", "ClickedBuy", null, () => profile.GetGems() == 75);
		Tap("Effect1", "ClickedEffect");
		Assert.Equal(1, profile.GetSkinEffect());

		Transform camera = Host.Find("DragonCamera").transform;
		Vector3 before = camera.position;
		IT_Gesture.Swiping(new SwipeInfo(Vector2.zero, new Vector2(500, 0)));
		// A swipe turns the customize camera while the panel is open.
		Assert.NotEqual(before, camera.position);

		// Okay rebuilds the dragon from the profile, not from the locked type and effect previewed last.
		Tap("Effect2", "ClickedEffect");
		Tap("CustomizePanel", "ClickedSkinType", "ButtonHead");
		Tap("Type2", "ClickedSkinType");
		Assert.True(Harness.Active("DragonHeadB") && Harness.Active("DragonEffect2(Clone)"));
		Tap("CustomizePanel", "ClickedOkay");
		Assert.False(Harness.Active("ButtonOkay"));
		Assert.True(Harness.Active("DragonHeadC") && Harness.Active("DragonEffect1(Clone)"));
		Assert.False(Harness.Active("DragonHeadB") || Harness.Active("DragonEffect2(Clone)"));
		before = camera.position;
		IT_Gesture.Swiping(new SwipeInfo(Vector2.zero, new Vector2(500, 0)));
		// After Okay, the swipe no longer moves the camera.
		Assert.Equal(before, camera.position);
	}

	[Fact]
	public void ProfileRenameAndArenas()
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
		PlayerProfile profile = PlayerProfile.getInstance();
		Tap("SceneMainMenu", "ClickedProfile");
		Assert.Equal("0", Harness.Text("PlayerProfilePanel/Wins"));
		Assert.Equal("100", Harness.Text("PlayerProfilePanel/HP"));
		Assert.Equal("None", Harness.Text("FavoriteSkill"));
		Assert.Equal("BRONZE", Harness.Text("ArenaName"));
		Assert.True(Harness.Active("ArenaBadge/Bronze"));
		Assert.Equal("Player" + profile.GetUserId(), Harness.Text("InputName/Text"));

		Host.Type("InputName", "a,b;c|d");
		Tap("PlayerProfilePanel", "OnNameChanged");
		// Commas, semicolons and bars become spaces.
		Assert.Equal("a b c d", profile.GetName());
		Assert.Equal("a b c d", Harness.Text("InputName/Text"));
		Host.Type("InputName", "");
		Tap("PlayerProfilePanel", "OnNameChanged");
		// An empty name is ignored, and the old one is kept.
		Assert.Equal("a b c d", profile.GetName());

		Tap("PlayerProfilePanel", "ClickedArena");
		// The player's own arena, Bronze here, is shown in white and the others in another colour.
		Assert.Equal(Color.white, Host.Find("ArenaBRONZE/Name").GetComponent<UnityEngine.UI.Text>().color);
		Assert.NotEqual(Color.white, Host.Find("ArenaSILVER/Name").GetComponent<UnityEngine.UI.Text>().color);
		Assert.Equal("GOD", Harness.Text("ArenaGOD/Name"));
	}

	[Fact]
	public void Settings()
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
		Tap("SceneMainMenu", "ClickedSettings");
		Assert.True(Harness.Active("MusicOn") && Harness.Active("SoundOn") && Harness.Active("VibrateOn"));
		Tap("SettingPanel", "ToggleMusic");
		Tap("SettingPanel", "ToggleSound");
		Tap("SettingPanel", "ToggleVibrate");
		Assert.True(Harness.Active("MusicOff") && Harness.Active("SoundOff") && Harness.Active("VibrateOff"));
		Assert.False(Harness.Active("MusicOn") || Harness.Active("SoundOn") || Harness.Active("VibrateOn"));
		// Turning music off sets the volume to 0, and turning it back on restores VOLUME_DEFAULT.
		Assert.Equal(0f, MusicManager.getInstance().music.volume);
		Assert.False(PlayerProfile.getInstance().IsVibrateEnabled());
		Tap("SettingPanel", "ToggleMusic");
		Assert.Equal(MusicManager.VOLUME_DEFAULT, MusicManager.getInstance().music.volume);

		WithLog(log =>
		{
			Tap("SettingPanel", "ClickedRate");
			// The rate button's OpenURL call appears in the log with the store URL.
			Assert.Contains("[Log] OpenURL " + AppManager.APP_STORE_URL, log.ToString());
		});
		Tap("SettingPanel", "ClickedCredits");
		Assert.Equal("Dragon battle game", Harness.Text("CreditsPanel/Credits"));
		Tap("CreditsPanel", "Hide");
		Tap("SettingPanel", "ClickedShowFPS");
		// The FPS display adds a GUI line ending in "fps)", and a second tap removes it.
		Assert.Matches("GUI: .* fps\\)", Host.Screen());
		Tap("SettingPanel", "ClickedShowFPS");
		Assert.DoesNotContain("GUI: ", Host.Screen());

		// The tutorial button leaves the menu for the Battle scene.
		TapUntil("SettingPanel", "ClickedTutorial", null, () => SceneManager.GetActiveScene().name == "Battle");
	}

	[Fact]
	public void RestartKeepsTheSavedLookNameAndSettings()
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
		// Before any choice the menu's dragon shows the default look, one part of each kind.
		Assert.True(Harness.Active("Dragon/DragonHeadA") && Harness.Active("Dragon/DragonTailA") && Harness.Active("Dragon/DragonSpikes"));
		Assert.False(Harness.Active("Dragon/DragonHeadB") || Harness.Active("Dragon/DragonTailB") || Harness.Active("Dragon/DragonFins"));
		string name = PlayerProfile.getInstance().GetName();
		Tap("SceneMainMenu", "ClickedCustomize");
		Tap("CustomizePanel", "ClickedSkinEffect", "ButtonEffect");
		// Effect 1 costs 75 gems, taking 200 to 125.
		TapUntil("Effect1", "ClickedBuy", null, () => PlayerProfile.getInstance().GetGems() == 125);
		Tap("Effect1", "ClickedEffect");
		Tap("CustomizePanel", "ClickedOkay");
		Tap("SceneMainMenu", "ClickedSettings");
		Tap("SettingPanel", "ToggleMusic");

		// The chosen effect, the name and the muted music all survive the restart, and the head
		// stays at its default A.
		Harness.Restart("MainMenu");
		Harness.LoggedIn();
		Assert.True(Harness.Active("DragonEffect1(Clone)") && Harness.Active("Dragon/DragonHeadA"));
		Assert.False(Harness.Active("Dragon/DragonHeadB") || Harness.Active("Dragon/DragonHeadC"));
		Assert.Equal(name, PlayerProfile.getInstance().GetName());
		Assert.Equal(0f, MusicManager.getInstance().music.volume);
	}

	[Fact]
	public void LoadingOverlayOnItsOwn()
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
		AppCanvas canvas = AppCanvas.getInstance();
		int shown = 0, hidden = 0;
		// Counting the show and hide events checks that each fires once for one show and one hide.
		canvas.OnShow += () => shown++;
		canvas.OnHide += () => hidden++;
		canvas.ShowConnecting();
		Harness.Run(0.4f);
		Assert.Equal(1, shown);
		Assert.True(Harness.Active("ImageConnecting"));
		Assert.False(Harness.Active("LoadingBar"));
		// The overlay takes the taps on the menu under it.
		Tap("SceneMainMenu", "ClickedShop");
		Assert.False(Harness.Active("BuyPanel"));

		canvas.ShowConnecting(true);
		Assert.Equal("Waking up your dragon...", Harness.Text("LoadingBar/TextMessage"));
		Harness.Run(5.1f);
		// The loading message changes after 5 s.
		Assert.Equal("Coffee for you and milk for him...", Harness.Text("LoadingBar/TextMessage"));
		canvas.HideConnecting();
		Assert.False(Harness.Active("LoadingBar"));
		// Hiding drops the bar at once. The image stays for another 0.5 s and is gone by 0.9 s, by
		// which point OnHide has fired once.
		Harness.Run(0.5f);
		Assert.True(Harness.Active("ImageConnecting"));
		Harness.Run(0.4f);
		Assert.False(Harness.Active("ImageConnecting"));
		Assert.Equal(1, hidden);
	}

	[Fact]
	public void LoginErrors_NoServerOutdatedClientMaintenance()
	{
		try
		{
			WithLog(log =>
			{
				// Loading with false ends in a Connection Error alert, unlike the loads below.
				Harness.Load("MainMenu", false);
				Harness.RunUntil(() => log.ToString().Contains("[Alert]"), 10, "alert");
				Assert.Contains("[Alert] Connection Error:", log.ToString());

				log.GetStringBuilder().Clear();
				// A minimum version above the client's triggers the upgrade alert, which does not
				// quit.
				Server.MinVersion = "1.0.1";
				Harness.Load("MainMenu");
				Harness.RunUntil(() => log.ToString().Contains("[Alert]"), 10, "alert");
				Assert.Contains("[Alert] Login Error: A new version is available. Please upgrade.", log.ToString());
				Assert.False(Application.quitRequested);
				Server.MinVersion = "1.0.0";

				log.GetStringBuilder().Clear();
				Server.Maintenance = true;
				Harness.Load("MainMenu");
				Harness.RunUntil(() => log.ToString().Contains("[Alert]"), 10, "alert");
				Assert.Contains("[Alert] Login Error: Server is under maintenance. Please come back later.", log.ToString());
				// Maintenance does quit, and the profile is never loaded, so its level stays 0.
				Assert.True(Application.quitRequested);
				Assert.Equal(0, PlayerProfile.getInstance().GetLevel());
			});
		}
		finally
		{
			// The static server settings are reset even when the test fails, so later tests log in
			// normally.
			Server.MinVersion = "1.0.0";
			Server.Maintenance = false;
		}
	}
}
