// The battle scene (Unity loads it from a scene file that is not in the project): the game bar with the four
// skill bars, the two player bars with their dragons, my action buttons, the move history, the camera with its
// blood overlay, the stats panels and the result dialog, wired as the scripts use them, with blank placeholders
// for art. GameManager (one of the managers) finds these objects under this scene's root; my side is the left.
// Taps: Button<SkillType> Clicked (my action buttons, ButtonCHARGE included); OffensePanelLeft/SkillBox<n> and
// DefensePanelLeft/SkillBox<n> ClickedInfo (the skill info popup); ButtonHistory onClick (the move history's Show; a multitap closes it);
// PlayerBarLeft/Dialog Speak <0-5> (my speech bubble); GameDialog Clicked.
using Guirao.UltimateTextDamage;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Battle(Transform root)
	{
		Transform prefabs = Obj("Prefabs", root, false).transform;

		// The camera sits in a rig: CameraManager moves it about the rig's origin and returns it there.
		Transform rig = Obj("CameraRig", root).transform;
		rig.localPosition = new Vector3(-8, 2, 0);
		CameraManager camera = Add<CameraManager>("MainCamera", rig);
		camera.gameObject.AddComponent<Camera>();
		camera.cameraEffectBlood = camera.gameObject.AddComponent<CameraFilterPack_AAA_Blood_Hit>();

		// The dragons face each other along z: mine at -3 looking to +z, the opponent's at +3 looking back.
		Transform arena = Obj("Arena", root).transform;
		DragonPlayer dragonLeft = BattleDragon("DragonLeft", arena, prefabs, -3);
		DragonPlayer dragonRight = BattleDragon("DragonRight", arena, prefabs, 3);

		Transform canvas = Obj("Canvas", root).transform;
		canvas.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		GameSkillInfo skillInfo = Add<GameSkillInfo>("SkillInfo", canvas, false);
		skillInfo.textInfo = Label("Info", skillInfo.transform);
		skillInfo.level = Obj("Level", skillInfo.transform);
		skillInfo.textLevel = Label("Text", skillInfo.level.transform);

		GameBar gameBar = Add<GameBar>("GameBar", canvas);
		Transform g = gameBar.transform;
		g.localPosition = new Vector3(0, 850, 0);
		gameBar.textTimer = Label("Timer", g);
		gameBar.textRound = Label("Round", g);
		gameBar.imageTimerRed = Img("TimerRed", g, false);
		gameBar.offensePanelLeft = BattleSkillBoxPanel("OffensePanelLeft", g, -500, skillInfo);
		gameBar.defensePanelLeft = BattleSkillBoxPanel("DefensePanelLeft", g, -500, skillInfo);
		gameBar.offensePanelRight = BattleSkillBoxPanel("OffensePanelRight", g, 500, skillInfo);
		gameBar.defensePanelRight = BattleSkillBoxPanel("DefensePanelRight", g, 500, skillInfo);
		gameBar.turnTypePanelLeft = BattleTurnTypePanel("TurnTypeLeft", g, -150);
		gameBar.turnTypePanelRight = BattleTurnTypePanel("TurnTypeRight", g, 150);

		// The bars wait off screen at |x| = 900 and slide 402 toward the centre on Start.
		BattlePlayerBar("PlayerBarLeft", canvas, -900, dragonLeft);
		BattlePlayerBar("PlayerBarRight", canvas, 900, dragonRight);
		BattleStatsPanel("StatsLeft", canvas, -500);
		BattleStatsPanel("StatsRight", canvas, 500);

		// My buttons wait below the screen; Show slides them up 560. The charge button is the clones' template.
		ActionButtonPanel actions = Add<ActionButtonPanel>("ActionButtonPanel", canvas);
		actions.transform.localPosition = new Vector3(0, -1100, 0);
		ButtonAction charge = Img("ButtonCHARGE", actions.transform).gameObject.AddComponent<ButtonAction>();
		charge.skillType = SkillType.CHARGE;
		charge.image = charge.GetComponent<Image>();
		charge.button = charge.gameObject.AddComponent<Button>();
		charge.button.targetGraphic = charge.image;
		charge.text = Label("Text", charge.transform, "Charge");
		charge.imageCost = Img("Cost", charge.transform, false);
		charge.textCost = Label("Text", charge.imageCost.transform);
		charge.transform.localPosition = new Vector3(460, 0, 0);
		actions.buttonCharge = charge;

		// The move history waits active off screen, so its Start hooks the multitap that closes it. Show slides it in
		// from the left to the origin; Hide slides it out to UIPanel's hidden place, 1500 further left.
		MoveHistory history = Img("MoveHistory", canvas).gameObject.AddComponent<MoveHistory>();
		history.transform.localPosition = new Vector3(-1500, 0, 0);
		((RectTransform)history.transform).sizeDelta = new Vector2(1000, 1000);
		history.container = Obj("Container", history.transform);
		MoveSet move = Add<MoveSet>("MoveSet", prefabs);
		move.textRound = Label("Round", move.transform);
		move.imageSkill1 = Img("Skill1", move.transform);
		move.imageSkill2 = Img("Skill2", move.transform);
		history.movePrefab = move;
		Button historyButton = Img("ButtonHistory", canvas).gameObject.AddComponent<Button>();
		historyButton.onClick.AddListener(history.Show);

		GameDialog dialog = Img("GameDialog", canvas, false).gameObject.AddComponent<GameDialog>();
		dialog.textMessage = Label("Message", dialog.transform);
	}

	/// <summary>
	/// A dragon: DragonPlayer with the asset pack's animation control on this object, and under it the model
	/// (Animator with the pack's head layer, dragonHeight, and the parts DragonSkin switches between).
	/// </summary>
	static DragonPlayer BattleDragon(string name, Transform parent, Transform prefabs, float z)
	{
		DragonPlayer dragon = Add<DragonPlayer>(name, parent);
		dragon.transform.localPosition = new Vector3(0, 0, z);
		if (z > 0) dragon.transform.localRotation = Quaternion.Euler(0, 180, 0);

		DragonSkin model = Dragon("Model", dragon.transform, true, prefabs);
		Animator animator = model.gameObject.AddComponent<Animator>();
		animator.AddLayer("Head Layer", "FlyIdle", "headFire1", "headFire2", "lookBackLeft", "lookBackRight", "endLookBackLeft", "endLookBackRight");
		model.gameObject.AddComponent<dragonHeight>().animControl = animator;

		dragon.animControl = dragon.gameObject.AddComponent<dragon_animationControl>();
		dragon.animControl.target = model.gameObject;
		return dragon;
	}

	/// <summary>Three skill boxes; a panel rests at y 0 under the game bar and hides 150 above.</summary>
	static SkillBoxPanel BattleSkillBoxPanel(string name, Transform parent, float x, GameSkillInfo skillInfo)
	{
		SkillBoxPanel panel = Add<SkillBoxPanel>(name, parent);
		panel.transform.localPosition = new Vector3(x, 0, 0);
		panel.skillBox1 = BattleSkillBox("SkillBox1", panel.transform, -120, skillInfo);
		panel.skillBox2 = BattleSkillBox("SkillBox2", panel.transform, 0, skillInfo);
		panel.skillBox3 = BattleSkillBox("SkillBox3", panel.transform, 120, skillInfo);
		return panel;
	}

	static GameSkillBox BattleSkillBox(string name, Transform parent, float x, GameSkillInfo skillInfo)
	{
		GameSkillBox box = Add<GameSkillBox>(name, parent);
		box.transform.localPosition = new Vector3(x, 0, 0);
		box.skillInfo = skillInfo;
		box.image = Img("Image", box.transform);
		box.textLevel = Label("Level", box.transform);
		box.textCost = Label("Cost", box.transform);
		box.tutorialFinger = Img("TutorialFinger", box.transform, false).gameObject.AddComponent<TutorialFinger>();
		box.tutorialFinger.transform.localPosition = new Vector3(0, -80, 0);
		return box;
	}

	static TurnTypePanel BattleTurnTypePanel(string name, Transform parent, float x)
	{
		TurnTypePanel panel = Add<TurnTypePanel>(name, parent);
		panel.transform.localPosition = new Vector3(x, 0, 0);
		panel.imageOffense = Img("Offense", panel.transform);
		panel.imageDefense = Img("Defense", panel.transform, false);
		panel.textTurnType = Label("Text", panel.transform);
		return panel;
	}

	static void BattlePlayerBar(string name, Transform canvas, float x, DragonPlayer dragon)
	{
		PlayerBar bar = Add<PlayerBar>(name, canvas);
		Transform t = bar.transform;
		t.localPosition = new Vector3(x, 650, 0);
		bar.dragon = dragon;
		bar.textPlayerName = Label("Name", t);
		bar.imageRune = Img("Rune", t);

		bar.healthBar = Add<HealthBar>("HealthBar", t);
		bar.healthBar.imageFill = Img("Fill", bar.healthBar.transform);
		bar.healthBar.imageDiff = Img("Diff", bar.healthBar.transform);
		bar.healthBar.textValue = Label("Value", bar.healthBar.transform);
		bar.energyBar = Add<EnergyBar>("EnergyBar", t);
		bar.energyBar.imageFill = Img("Fill", bar.energyBar.transform);
		bar.energyBar.imageDiff = Img("Diff", bar.energyBar.transform);
		bar.energyBar.textValue = Label("Value", bar.energyBar.transform);
		// PlayerBar writes the starting numbers where the bars keep them up to date.
		bar.textHP = bar.healthBar.textValue;
		bar.textEnergy = bar.energyBar.textValue;

		bar.dialog = Add<DialogPanel>("Dialog", t, false);
		bar.dialog.bubble = Img("Bubble", bar.dialog.transform, false).gameObject;
		bar.dialog.textMessage = Label("Message", bar.dialog.bubble.transform);

		bar.playChart = Add<PlayChart>("PlayChart", t);
		bar.playChart.imageOffense = Img("Offense", bar.playChart.transform);
		bar.playChart.imageDefense = Img("Defense", bar.playChart.transform);
		bar.playChart.textOffense = Label("OffenseText", bar.playChart.transform);
		bar.playChart.textDefense = Label("DefenseText", bar.playChart.transform);
		bar.playChart.textLevel = Label("Level", bar.playChart.transform);

		bar.turnTypePanel = BattleTurnTypePanel("TurnType", t, 0);
		bar.textDamageManager = Add<UltimateTextDamageManager>("TextDamage", t);
		bar.textNumberPrefab = Add<TextMesh>("NumberPrefab", t, false);
		bar.myCamera = Add<Camera>("Camera", t);
	}

	static void BattleStatsPanel(string name, Transform canvas, float x)
	{
		PlayerStatsPanel stats = Add<PlayerStatsPanel>(name, canvas);
		stats.transform.localPosition = new Vector3(x, 450, 0);
		stats.textTrophies = Label("Trophies", stats.transform);
		stats.passiveBox = Add<PassiveBox>("PassiveBox", stats.transform);
		stats.passiveBox.textName = Label("Name", stats.passiveBox.transform);
		stats.passiveBox.textDescription = Label("Description", stats.passiveBox.transform);
	}
}
