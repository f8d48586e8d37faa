using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the client's side of a battle: StartGame builds both Players from the server's records and
/// loads the battle scene, HandleAction plays each turn's pairing class (X_vs_Y) and starts the next
/// turn or ends the game, back in the main menu. It lives with the app's managers, kept across scenes,
/// so SFX reaches it from the menu; the battle scene's objects are found under that scene's root once
/// it is loaded. My side is the scene's left one (the PlayerBar at negative x), the opponent's the
/// right one.
/// </summary>
public class GameManager : MonoBehaviour {

	private static readonly string SCENE_BATTLE = "Battle";
	private static readonly string SCENE_MENU = "MainMenu";
	private static readonly float TIME_RESULT = 4f;      // seconds the result shows before the menu
	private static readonly float TIME_AFTER_PLAY = 0.5f;

	/// <summary>
	/// The pairing categories, each with the skills that play as it, in the order the X_vs_Y class
	/// names use: a class names the earlier one first (Melee_vs_Counter, never Counter_vs_Melee).
	/// </summary>
	private static readonly string[] CATEGORIES = {
		"Melee ATTACK POISON_ATTACK CRITICAL_ATTACK CRIPPLE_ATTACK QUICK_ATTACK VAMPIRE_ATTACK",
		"Powerup CHARGE HEAL SHIELD EMPOWER WEAKEN PARALYZE CURE",
		"LateSpell ENERGY_DRAIN GROUND_BREAK",
		"RangeAttack FIRE POWER_FIRE",
		"Counter COUNTER POISON_COUNTER VAMPIRE_COUNTER TAIL_STRIKE TAIL_WHIP",
		"Fly FLY", "FlyFire FLY_FIRE", "FlyStrike FLY_STRIKE" };

	private static GameManager instance;

	private Player me;
	private Player opponent;
	private Player offensePlayer;
	private bool tutorial;
	private int timePerTurn;
	private int turn;
	private SkillType targetSkill;
	private List<string> moves = new List<string>();
	private List<int> chosen = new List<int>();   // who has chosen this turn (onPlayerAction)
	private bool ready;                           // the battle scene is set up
	private bool over;
	private Coroutine play;

	private GameBar gameBar;
	private PlayerBar barMe;
	private PlayerBar barOpponent;
	private ActionButtonPanel actionButtonPanel;
	private MoveHistory moveHistory;
	private GameDialog gameDialog;
	private PlayerStatsPanel[] statsPanels;

	public static GameManager getInstance() {
		if (instance == null) {
			var objs = FindObjectsOfType(typeof(GameManager));
			if (objs.Length > 1) Debug.Log("More than one instance of GameManager was created");
			instance = (GameManager)objs[0];
		}
		return instance;
	}

	//----------------------------------------------------------
	// Server messages (SFX)
	//----------------------------------------------------------

	/// <summary>
	/// onStartGame. The scene is loaded at the end of this frame, so it is set up by a coroutine once
	/// its objects have started.
	/// </summary>
	public void StartGame(ISFSObject obj) {
		StopAllCoroutines();
		play = null;
		tutorial = obj.GetBool("tutorial");
		timePerTurn = obj.GetInt("timePerTurn");
		turn = 1;
		moves.Clear();
		chosen.Clear();
		ready = false;
		over = false;

		string[] records = obj.GetUtfStringArray("players");
		Player first = ReadPlayer(records[0]);
		Player second = ReadPlayer(records[1]);
		bool secondIsMe = second.getUserId() == PlayerProfile.getInstance().GetUserId();
		me = secondIsMe ? second : first;
		opponent = secondIsMe ? first : second;
		ReadTurn(obj);

		SceneManager.LoadScene(SCENE_BATTLE);
		StartCoroutine(SetUpScene());
	}

	/// <summary>
	/// onAction: both players' choices and what they did. Runs as a coroutine on SFX.
	/// </summary>
	public IEnumerator HandleAction(ISFSObject obj) {
		if (me == null || over) yield break;
		chosen.Clear();
		while (!ready) {
			if (over) yield break;
			yield return null;
		}

		gameBar.StopTick();
		actionButtonPanel.Hide();
		barMe.StopTick();
		barOpponent.StopTick();
		if (tutorial) ShowTutorialFingers(false);

		foreach (string record in obj.GetUtfStringArray("players")) {
			ReadRound(record);
		}
		gameBar.ShowActiveSkills(me.skill, opponent.skill);
		moveHistory.UpdateMove(me.skill, opponent.skill);

		yield return PlayPairing();
		if (over) yield break;
		barMe.dragon.ShowRest();
		barOpponent.dragon.ShowRest();

		turn = obj.GetInt("turn");
		ReadTurn(obj);
		yield return new WaitForSeconds(TIME_AFTER_PLAY);
		if (over) yield break;

		if (obj.GetBool("gameOver")) {
			EndGame(obj);
		}
		else {
			StartTurn();
		}
	}

	/// <summary>
	/// onPlayerAction: that player has chosen, so its thinking indicator stops.
	/// </summary>
	public void HandlePlayerAction(ISFSObject obj) {
		int userId = obj.GetInt("userId");
		if (!chosen.Contains(userId)) chosen.Add(userId);
		if (ready && !over) BarOf(userId).StopTick();
	}

	/// <summary>
	/// onPlayerLeave: the opponent has gone, which ends the battle with no result.
	/// </summary>
	public void HandlePlayerLeave(ISFSObject obj) {
		if (me == null || over) return;
		Finish("Your opponent left the battle.");
	}

	/// <summary>
	/// onMessage: the opponent's speech bubble.
	/// </summary>
	public void HandleMessage(int messageIndex) {
		if (ready && !over) barOpponent.ShowMessage(messageIndex);
	}

	//----------------------------------------------------------
	// Battle state
	//----------------------------------------------------------

	public Player GetMe() {
		return me;
	}

	public Player GetOffensePlayer() {
		return offensePlayer;
	}

	public bool IsTutorial() {
		return tutorial;
	}

	public int GetTimePerTurn() {
		return timePerTurn;
	}

	public int GetTurn() {
		return turn;
	}

	public void AddMoveToHistory(SkillType skill1, SkillType skill2) {
		moves.Add(skill1 + "," + skill2);
	}

	/// <summary>
	/// The moves so far, my skill first: "ATTACK,FLY;CHARGE,COUNTER"; empty before the first.
	/// </summary>
	public string GetMoveHistory() {
		return string.Join(";", moves);
	}

	//----------------------------------------------------------
	// Pairing classes
	//----------------------------------------------------------

	/// <summary>
	/// The pairing class that plays two skills, "Melee_vs_Counter" for ATTACK and COUNTER; swap is true
	/// when skill2's category comes first, so skill2's dragon is the class's p1. Null when a skill has
	/// no category or no class pairs the two (the bars only move then).
	/// </summary>
	private static string GetPairing(SkillType skill1, SkillType skill2, out bool swap) {
		int category1 = Category(skill1);
		int category2 = Category(skill2);
		swap = category1 > category2;
		if (category1 < 0 || category2 < 0) return null;
		string name = CATEGORIES[Mathf.Min(category1, category2)].Split(' ')[0] + "_vs_" + CATEGORIES[Mathf.Max(category1, category2)].Split(' ')[0];
		return Type.GetType(name) == null ? null : name;
	}

	private static int Category(SkillType skill) {
		return Array.FindIndex(CATEGORIES, c => (c + " ").Contains(" " + skill + " "));
	}

	/// <summary>
	/// Runs the class's Handle on this object, so that a battle ending in the middle stops it.
	/// </summary>
	private IEnumerator PlayPairing() {
		bool swap;
		string pairing = GetPairing(me.skill, opponent.skill, out swap);
		if (pairing == null) yield break;

		BaseAction action = (BaseAction)Activator.CreateInstance(Type.GetType(pairing));
		action.p1 = swap ? barOpponent.dragon : barMe.dragon;
		action.p2 = swap ? barMe.dragon : barOpponent.dragon;
		play = StartCoroutine((IEnumerator)action.GetType().GetMethod("Handle").Invoke(action, null));
		yield return play;
		play = null;
	}

	//----------------------------------------------------------
	// Scene
	//----------------------------------------------------------

	private IEnumerator SetUpScene() {
		do {
			yield return null;
		} while (SceneManager.GetActiveScene().name != SCENE_BATTLE && !over);
		if (over) yield break;

		GameObject root = GameObject.Find(SCENE_BATTLE);
		gameBar = root.GetComponentInChildren<GameBar>(true);
		actionButtonPanel = root.GetComponentInChildren<ActionButtonPanel>(true);
		moveHistory = root.GetComponentInChildren<MoveHistory>(true);
		gameDialog = root.GetComponentInChildren<GameDialog>(true);
		statsPanels = root.GetComponentsInChildren<PlayerStatsPanel>(true);
		PlayerBar[] bars = root.GetComponentsInChildren<PlayerBar>(true);
		barMe = Array.Find(bars, b => IsLeft(b.transform));
		barOpponent = Array.Find(bars, b => !IsLeft(b.transform));
		// The action buttons are copies of the charge button; each is named after its skill so that it
		// can be told apart ("ButtonATTACK").
		foreach (ButtonAction button in actionButtonPanel.GetComponentsInChildren<ButtonAction>(true)) {
			button.name = "Button" + button.GetSkillType();
		}

		barMe.Init(me);
		barOpponent.Init(opponent);
		barMe.dragon.Init(me, barMe, barOpponent.dragon);
		barOpponent.dragon.Init(opponent, barOpponent, barMe.dragon);
		gameBar.Init(me, opponent);
		foreach (PlayerStatsPanel panel in statsPanels) {
			panel.Init(IsLeft(panel.transform) ? me : opponent);
		}
		ShowSkin(barMe.dragon, me);
		ShowSkin(barOpponent.dragon, opponent);

		ready = true;
		StartTurn();
	}

	/// <summary>
	/// A new turn: timer and round, the role of each side, the thinking indicators of those who have
	/// not chosen yet, and my buttons (in the tutorial only the target skill, with its finger).
	/// </summary>
	private void StartTurn() {
		gameBar.Reset();
		barMe.turnTypePanel.Refresh(me == offensePlayer);
		barOpponent.turnTypePanel.Refresh(opponent == offensePlayer);
		if (!chosen.Contains(me.getUserId())) barMe.ShowThinking();
		if (!chosen.Contains(opponent.getUserId())) barOpponent.ShowThinking();

		if (tutorial) {
			actionButtonPanel.ShowWithTargetButtonEnabled(targetSkill);
			ShowTutorialFingers(true);
			string role = me == offensePlayer ? "Your turn to attack" : "Your turn to defend";
			NotifyMessage.getInstance().Show(role + ": use " + Util.ToTitleCase(targetSkill.ToString().Replace('_', ' ')) + "!", true);
		}
		else {
			actionButtonPanel.Show();
		}
	}

	/// <summary>
	/// The finger points at the target skill's box in my bar for my role.
	/// </summary>
	private void ShowTutorialFingers(bool show) {
		foreach (SkillBoxPanel panel in new SkillBoxPanel[] { gameBar.offensePanelLeft, gameBar.defensePanelLeft }) {
			bool myRole = (panel == gameBar.offensePanelLeft) == (me == offensePlayer);
			foreach (GameSkillBox box in panel.GetComponentsInChildren<GameSkillBox>(true)) {
				SkillInfo info = box.GetSkillInfo();
				box.ShowTutorialFinger(show && myRole && info != null && info.type == targetSkill);
			}
		}
	}

	/// <summary>
	/// Game over: the server's new trophies and chest keys go to the profile (a tutorial battle counts
	/// no result but completes the tutorial's first stage), then the result shows.
	/// </summary>
	private void EndGame(ISFSObject obj) {
		int winnerUserId = obj.GetInt("winnerUserId");
		GameResult result = winnerUserId == -1 ? GameResult.DRAW : (winnerUserId == me.getUserId() ? GameResult.WIN : GameResult.LOSE);
		int trophies = obj.GetInt("trophies");
		int change = trophies - PlayerProfile.getInstance().GetTrophies();

		if (!tutorial) {
			PlayerProfile.getInstance().AddGameResult(result, trophies);
		}
		else if (PlayerProfile.getInstance().GetTutorialStage() == 0) {
			PlayerProfile.getInstance().IncrementTutorialStage();
		}
		PlayerProfile.getInstance().SetChestKeys(obj.GetUtfString("chestKeys"));

		string text = result == GameResult.WIN ? "You win!" : (result == GameResult.LOSE ? "You lose!" : "Draw!");
		if (change != 0) text += "\n" + (change > 0 ? "+" : string.Empty) + change + " trophies";
		Finish(text);
	}

	/// <summary>
	/// Stops the battle, shows the text, and goes back to the main menu TIME_RESULT seconds later.
	/// </summary>
	private void Finish(string text) {
		over = true;
		if (play != null) StopCoroutine(play);
		if (ready) {
			gameBar.StopTick();
			gameBar.Hide();
			actionButtonPanel.Hide();
			barMe.StopTick();
			barOpponent.StopTick();
			barMe.Hide();
			barOpponent.Hide();
			foreach (PlayerStatsPanel panel in statsPanels) panel.Hide();
			if (tutorial) ShowTutorialFingers(false);
			gameDialog.AppendMessage(text);
			gameDialog.Show();
		}
		Debug.Log("Battle over: " + text.Replace('\n', ' '));
		StartCoroutine(ReturnToMenu());
	}

	private IEnumerator ReturnToMenu() {
		yield return new WaitForSeconds(TIME_RESULT);
		ready = false;
		SceneManager.LoadScene(SCENE_MENU);
	}

	//----------------------------------------------------------
	// Records
	//----------------------------------------------------------

	/// <summary>
	/// onStartGame's record: userId|name|hp|energy|level|trophies|skinNeck|skinHead|skinBody|skinTail|
	/// skinEffect|validSkills|energyFull|passiveType|passiveDescription|offensivePattern|
	/// defensivePattern|offenseSkills|defenseSkills.
	/// </summary>
	private static Player ReadPlayer(string record) {
		string[] fields = record.Split('|');
		PassiveInfo passive = new PassiveInfo(Util.ParseEnum<PassiveType>(fields[13]), fields[14]);
		Player player = new Player(int.Parse(fields[0]), fields[1], int.Parse(fields[2]), int.Parse(fields[3]), int.Parse(fields[4]), int.Parse(fields[5]),
			fields[6], fields[7], fields[8], fields[9], int.Parse(fields[10]), fields[11], int.Parse(fields[12]), passive, int.Parse(fields[15]), int.Parse(fields[16]));
		player.SetOffenseSkills(fields[17]);
		player.SetDefenseSkills(fields[18]);
		player.energy = player.getCurrentEnergy();
		return player;
	}

	/// <summary>
	/// onAction's record: userId|skill|hpLost|hpGain|energySpent|energyGain|energyLost|hp|energy|
	/// validSkills|offenseSkills|defenseSkills|critical|dodge|weaken|evolved.
	/// </summary>
	private void ReadRound(string record) {
		string[] fields = record.Split('|');
		Player player = GetPlayer(int.Parse(fields[0]));
		player.skill = Util.ParseEnum<SkillType>(fields[1]);
		player.hpLost = int.Parse(fields[2]);
		player.hpGain = int.Parse(fields[3]);
		player.energySpent = int.Parse(fields[4]);
		player.energyGain = int.Parse(fields[5]);
		player.energyLost = int.Parse(fields[6]);
		player.energy = int.Parse(fields[8]);
		player.setValidSkills(fields[9]);
		player.SetOffenseSkills(fields[10]);
		player.SetDefenseSkills(fields[11]);
		player.setCritical(bool.Parse(fields[12]));
		player.setDodge(bool.Parse(fields[13]));
		player.setWeaken(bool.Parse(fields[14]));
		player.setEvolved(bool.Parse(fields[15]));
		BarOf(player.getUserId()).dragon.StartRound(int.Parse(fields[7]));
	}

	/// <summary>
	/// offenseUserId and, in the tutorial, targetSkill: the turn's roles.
	/// </summary>
	private void ReadTurn(ISFSObject obj) {
		offensePlayer = GetPlayer(obj.GetInt("offenseUserId"));
		string target = obj.ContainsKey("targetSkill") ? obj.GetUtfString("targetSkill") : string.Empty;
		targetSkill = target.Length > 0 ? Util.ParseEnum<SkillType>(target) : SkillType.NONE;
	}

	private Player GetPlayer(int userId) {
		return opponent.getUserId() == userId ? opponent : me;
	}

	private PlayerBar BarOf(int userId) {
		return me.getUserId() == userId ? barMe : barOpponent;
	}

	private static bool IsLeft(Transform t) {
		return t.localPosition.x < 0;
	}

	private static void ShowSkin(DragonPlayer dragon, Player player) {
		DragonSkin skin = dragon.GetComponentInChildren<DragonSkin>(true);
		skin.ShowNeck(player.getSkinNeck());
		skin.ShowHead(player.getSkinHead());
		skin.ShowBody(player.getSkinBody());
		skin.ShowTail(player.getSkinTail());
		skin.ShowEffect(player.getSkinEffect());
	}
}
