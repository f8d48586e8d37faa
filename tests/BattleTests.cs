using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using Sfs2X;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using Xunit;

/// <summary>Battles from the menu through the start's scenes against the server stand-in.</summary>
public class BattleTests
{
	/// <summary>The server's chances always fall on the last choice: the bot always charges, so it never hits.</summary>
	class Last : System.Random
	{
		public override int Next(int max) { return max - 1; }
		public override int Next(int min, int max) { return max - 1; }
	}

	static GameManager Game { get { return GameManager.getInstance(); } }

	/// <summary>The battle on the server, and my side of it (a quick join's A).</summary>
	static Battle battle;
	static Fighter Me { get { return battle.A; } }

	static List<ButtonAction> Enabled()
	{
		return new List<ButtonAction>(UnityEngine.Object.FindObjectsOfType<ButtonAction>()).FindAll(b => b.IsEnabled());
	}

	static void Menu()
	{
		Harness.Load("MainMenu");
		Harness.LoggedIn();
	}

	/// <summary>Into the battle the tap asked for, until my buttons are up.</summary>
	static void Join(string obj, string method)
	{
		Host.Tap(obj, method);
		MyTurn();
		lock (Server.Lock) battle = Battles.Of(Server.Sessions.Find(x => x.UserId == PlayerProfile.getInstance().GetUserId()));
	}

	/// <summary>The result shows: the battle is over.</summary>
	static bool Over()
	{
		return Harness.Active("GameDialog");
	}

	static void MyTurn()
	{
		Harness.RunUntil(() => Over() || Enabled().Count > 0, 20, "my turn");
	}

	static void Play(string button)
	{
		int turn = Game.GetTurn();
		Host.Tap(button, "Clicked");
		Harness.RunUntil(() => Game.GetTurn() > turn || Over(), 20, "the round");
	}

	static void BackInMenu()
	{
		Harness.RunUntil(() => Harness.Active("SceneMainMenu"), 10, "the menu");
		Harness.Run(0.5f);
	}

	[Fact]
	public void QuickJoinPlaysAWholeBattleToTheMenu()
	{
		System.Random random = Rules.Random;
		Rules.Random = new Last();
		try
		{
			Menu();
			Join("SceneMainMenu", "ClickedQuickJoin");
			Host.Tap("PlayerBarLeft/Dialog", "Speak", "2");
			Assert.Equal("Well played!", Harness.Text("PlayerBarLeft/Dialog/Bubble/Message"));
			Harness.RunUntil(() => Harness.Active("PlayerBarRight/Dialog/Bubble"), 5, "the bot's answer");
			Host.Tap("OffensePanelLeft/SkillBox1", "ClickedInfo");
			Assert.Equal("Level 1", Harness.Text("SkillInfo/Level/Text"));
			int turns = 0;
			while (!Over())
			{
				// A player taps a skill that can hurt when there is one, else charges.
				List<ButtonAction> enabled = Enabled();
				Play((enabled.Find(b => b.GetSkillType() != SkillType.CHARGE) ?? enabled[0]).name);
				turns++;
				// The round played with the timer stopped, however soon both chose.
				Assert.Equal("", Harness.Text("GameBar/Timer"));
				lock (Server.Lock) Assert.Equal(Me.Hp + "/" + Me.Energy + " " + battle.B.Hp + "/" + battle.B.Energy, Harness.Text("PlayerBarLeft/HealthBar/Value") + "/"
					+ Harness.Text("PlayerBarLeft/EnergyBar/Value") + " " + Harness.Text("PlayerBarRight/HealthBar/Value") + "/" + Harness.Text("PlayerBarRight/EnergyBar/Value"));
				MyTurn();
			}
			Assert.Equal("You win!\n+30 trophies", Harness.Text("GameDialog/Message"));
			// The move history's button slides it in with a row a turn, a multitap slides it out, and it opens again.
			Transform history = Host.Find("MoveHistory").transform;
			for (int open = 0; open < 2; open++)
			{
				Host.Tap("ButtonHistory", "onClick");
				Harness.Run(0.4f);
				Assert.Equal(0f, history.localPosition.x);
				Assert.Equal(turns, GameObject.FindObjectsOfType<MoveSet>().Length);
				IT_Gesture.MultiTap(new Tap());
				Harness.Run(0.15f);
				Assert.InRange(history.localPosition.x, -2999f, -1f);
				Harness.Run(0.2f);
			}
			BackInMenu();
			Assert.Equal("LEGENDARY CHEST", Harness.Text("Slot1/ChestLegendary(Clone)/Name"));
			Host.Tap("SceneMainMenu", "ClickedProfile");
			Assert.Equal("30", Harness.Text("PlayerProfilePanel/Trophies"));
		}
		finally
		{
			Rules.Random = random;
		}
	}

	[Fact]
	public void ButtonsFollowMyRoleAndValidSkills()
	{
		Menu();
		Join("SceneMainMenu", "ClickedQuickJoin");
		for (int turn = 1; turn <= 2; turn++)
		{
			bool offense = Game.GetOffensePlayer() == Game.GetMe();
			Assert.Equal(offense, Harness.Active("ButtonATTACK"));
			Assert.Equal(!offense, Harness.Active("ButtonCOUNTER"));
			List<string> valid;
			lock (Server.Lock) valid = battle.Valid(Me);
			foreach (ButtonAction b in GameObject.FindObjectsOfType<ButtonAction>())
			{
				Assert.Equal(valid.Contains(b.GetSkillType().ToString()), b.IsEnabled());
			}
			if (turn == 1) Play(offense ? "ButtonATTACK" : "ButtonCOUNTER");
			MyTurn();
		}
		// Energy 5 of the 10 that HEAL costs: its button explains and sends nothing.
		Assert.False(Host.Find("ButtonHEAL").GetComponent<ButtonAction>().IsEnabled());
		Host.Tap("ButtonHEAL", "Clicked");
		Assert.Equal(NotifyMessage.MESSAGE_MORE_ENERGY, Harness.Text("NotifyMessage/Text"));
		Harness.Run(0.5f);
		lock (Server.Lock) Assert.Null(Me.Choice);
	}

	[Fact]
	public void LastFiveSecondsWarnAndTimeUpPlaysNone()
	{
		Battles.TimePerTurn = 6;
		Battles.StartAllowance = 0;
		try
		{
			Menu();
			Join("SceneMainMenu", "ClickedQuickJoin");
			Harness.RunUntil(() => Harness.Text("GameBar/Timer") == "5", 5, "5 s left");
			Assert.True(Harness.Active("GameBar/TimerRed"));
			Assert.False(SoundManager.getInstance().audioStomp.isPlaying);
			Harness.RunUntil(() => Harness.Text("GameBar/Timer") == "4", 5, "4 s left");
			Assert.True(SoundManager.getInstance().audioStomp.isPlaying);
			Harness.RunUntil(() => Game.GetTurn() == 2, 200, "the time-up");
			Assert.Equal(SkillType.NONE, Game.GetMe().skill);
		}
		finally
		{
			Battles.TimePerTurn = 15;
			Battles.StartAllowance = 2;
		}
	}

	[Fact]
	public void OpponentLeavingEndsTheBattle()
	{
		Menu();
		// The friend is a bare client on the wire: the engine's one world holds one SFX.
		SmartFox friend = new SmartFox();
		friend.Connect("127.0.0.1", Server.Port);
		Assert.True(SpinWait.SpinUntil(() => friend.IsConnected, 5000));
		SFSObject login = new SFSObject();
		login.PutUtfString("version", "9");
		friend.Send(new LoginRequest("friend" + Environment.ProcessId, "", "DragonTrainer", login));
		SFSObject code = new SFSObject();
		code.PutUtfString("privateCode", "leave");
		friend.Send(new ExtensionRequest("friendMatch", code));
		Host.Type("PrivateCode", "leave");
		Join("SceneMainMenu", "ClickedFriendMatch");
		// The friend attacks or counters, as its role lets it: my attack into its counter, or my charge, is hit.
		foreach (string skill in new[] { "ATTACK", "COUNTER" })
		{
			SFSObject action = new SFSObject();
			action.PutUtfString("action", skill);
			friend.Send(new ExtensionRequest("action", action));
		}
		Play(Game.GetOffensePlayer() == Game.GetMe() ? "ButtonATTACK" : "ButtonCHARGE");
		CameraFilterPack_AAA_Blood_Hit blood = Host.Find("MainCamera").GetComponent<CameraFilterPack_AAA_Blood_Hit>();
		Assert.True(blood.Blood_Hit_Full_1 + blood.Blood_Hit_Full_2 + blood.Blood_Hit_Full_3 > 0);
		friend.Disconnect();
		Harness.RunUntil(() => Over(), 10, "the leave");
		Assert.Equal("Your opponent left the battle.", Harness.Text("GameDialog/Message"));
		BackInMenu();
	}

	/// <summary>The pairings played on the battle's dragons: a counter leads a quick attack's answer; a fly attack that kills p1 leaves it and the camera where they are.</summary>
	[Fact]
	public void PairingsOrderTheCounterAndLeaveTheDeadDown()
	{
		Menu();
		Join("SceneMainMenu", "ClickedQuickJoin");
		DragonPlayer left = Host.Find("DragonLeft").GetComponent<DragonPlayer>(), right = Host.Find("DragonRight").GetComponent<DragonPlayer>();
		Animator animLeft = Host.Find("DragonLeft/Model").GetComponent<Animator>(), animRight = Host.Find("DragonRight/Model").GetComponent<Animator>();
		left.GetPlayer().skill = SkillType.QUICK_ATTACK;
		right.GetPlayer().skill = SkillType.COUNTER;
		Game.StartCoroutine(new Melee_vs_Counter { p1 = left, p2 = right }.Handle());
		Harness.Run(0.35f);
		Assert.True(animRight.GetCurrentAnimatorStateInfo(0).IsName("attack2"));
		Assert.True(animLeft.GetCurrentAnimatorStateInfo(0).IsName("run"));
		Harness.Run(0.25f);
		Assert.True(animLeft.GetCurrentAnimatorStateInfo(0).IsName("attack2"));
		Harness.Run(5);

		left.StartRound(0);
		Game.StartCoroutine(new Melee_vs_Fly { p1 = left, p2 = right }.Handle());
		Harness.Run(6);
		Assert.NotEqual(-3f, left.transform.localPosition.z);
		Assert.NotEqual(Vector3.zero, Host.Find("MainCamera").transform.localPosition);
	}

	[Fact]
	public void TutorialEnablesOnlyItsTargetSkill()
	{
		Menu();
		Host.Tap("SceneMainMenu", "ClickedSettings");
		Join("SettingPanel", "ClickedTutorial");
		SkillType target;
		lock (Server.Lock) target = Util.ParseEnum<SkillType>(battle.TargetSkill);
		Assert.Equal(new List<ButtonAction> { Host.Find("Button" + target).GetComponent<ButtonAction>() }, Enabled());
		TutorialFinger finger = Assert.Single(GameObject.FindObjectsOfType<TutorialFinger>());
		Assert.Equal(target, finger.transform.parent.GetComponent<GameSkillBox>().GetSkillInfo().type);
		Assert.Contains("use " + Harness.Text("Button" + target + "/Text"), Harness.Text("NotifyMessage/Text"));
		Host.Tap(Array.Find(GameObject.FindObjectsOfType<ButtonAction>(), b => !b.IsEnabled()).name, "Clicked");
		Assert.Equal(NotifyMessage.MESSAGE_USE_SKILL_LATER, Harness.Text("NotifyMessage/Text"));
		Play("Button" + target);
		Assert.Equal(target, Game.GetMe().skill);
		// Tapping the target skill every turn wins in a few turns.
		int turns = 1;
		for (MyTurn(); !Over() && turns < 10; MyTurn(), turns++)
		{
			lock (Server.Lock) target = Util.ParseEnum<SkillType>(battle.TargetSkill);
			Play("Button" + target);
		}
		Assert.InRange(turns, 2, 6);
		Assert.Equal("You win!", Harness.Text("GameDialog/Message"));
	}
}
