// The main menu scene (Unity loads it from a scene file that is not in the project): the menu's panels, the
// chest slots, the store, rewards, skills, profile, settings and the dragon to customize, wired as the scripts
// use them, with blank placeholders for art. The managers are built by Managers(), not here.
// Taps: SceneMainMenu ClickedQuickJoin / ClickedFriendMatch (after `type PrivateCode <code>`) / ClickedBattleHistory /
// StartLesson <n> / ClickedShop / ClickedRewards / ClickedSkill <SkillType> / ClickedProfile / ClickedSettings /
// ClickedCustomize; Slot<i>/Chest<Type>(Clone) ClickedRewardInfo; ChestInfoPanel ClickedUnlock / ClickedBuyNow
// (also Open) / ClickedWatchAd / ClickedCardInfo / Clicked; GameDialog Clicked; ChestRewardPanel Clicked;
// CardRewardPanel Clicked; BuyPanel ClickedBuyCoin <i> / ClickedBuyGem <i> / ClickedBuyCard <SkillType> / Clicked,
// Buy<Type> Clicked; RewardPanel ClickedClaimDaily / ClickedClaimQuest <i> / Clicked; SkillInfoPanel ClickedUpgrade /
// Clicked; LevelUpPanel Clicked; PlayerProfilePanel OnNameChanged (after `type InputName <name>`) / ClickedArena;
// ArenaInfoPanel Hide; SettingPanel ToggleMusic / ToggleSound / ToggleVibrate / ClickedTutorial / ClickedRate /
// ClickedCredits / ClickedShowFPS / Hide; CreditsPanel Hide; BattleHistoryPanel Hide; CustomizePanel ClickedSkinType
// ButtonHead|ButtonNeck|ButtonBody|ButtonTail / ClickedSkinEffect ButtonEffect / ClickedOkay; ColorSelector
// ClickedSkin Color<DragonColor>; Type<i> ClickedSkinType / ClickedBuy; Effect<i> ClickedEffect / ClickedBuy.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The prefab holder and canvas come first because later steps hang objects under them. Every
	/// panel is then built before SceneMainMenu, which is added last, so each reference assigned to
	/// menu points at an object that already exists. Scenes.Build keeps the root inactive during
	/// all of this, so no component wakes before its fields are set.
	/// </summary>
	static void MainMenu(Transform root)
	{
		// Prefabs are active objects under an inactive holder: not in play, but their copies are.
		Transform prefabs = Obj("Prefabs", root, false).transform;

		// Screen-space canvas: the centre of the screen.
		Transform canvas = Obj("Canvas", root).transform;
		// Canvas children are placed relative to this centre: on a 1080 by 1920 screen the canvas
		// sits at (540, 960), and the top bar's local y of 900 puts it at world y 1860.
		canvas.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

		// The dragon and its camera, which orbits it until the customize panel takes over.
		DragonSkin dragon = Dragon("Dragon", root, true, prefabs);
		// Only the GameObject is kept, because CustomizePanel.dragonCamera takes a GameObject
		// rather than a Camera.
		GameObject dragonCamera = Add<Camera>("DragonCamera", root).gameObject;
		// The dragon sits at the root's origin, so this places the camera 2 units above it and 6
		// behind.
		dragonCamera.transform.localPosition = new Vector3(0, 2, -6);
		dragonCamera.AddComponent<dragon_cameraRotate>().target = dragon.transform;

		// Panels shown over the menu start hidden; UIPanel slides them in to the local origin.
		LevelUpPanel levelUp = Add<LevelUpPanel>("LevelUpPanel", canvas, false);
		// Built before the top bar, which needs this panel for its levelUpPanel field.
		levelUp.textLevel = Label("NewLevel", levelUp.transform);
		levelUp.textHP = Label("NewHP", levelUp.transform);
		levelUp.textHPBonus = Label("HPBonus", levelUp.transform);

		TopBar topBar = Add<TopBar>("TopBar", canvas);
		topBar.transform.localPosition = new Vector3(0, 900, 0);
		topBar.textCoins = Label("Coins", topBar.transform);
		topBar.textGems = Label("Gems", topBar.transform);
		topBar.textXp = Label("Xp", topBar.transform);
		topBar.textLevel = Label("Level", topBar.transform);
		topBar.imageXP = Img("XpBar", topBar.transform);
		// Zero makes the XP bar start empty.
		topBar.imageXP.fillAmount = 0f;
		topBar.levelUpPanel = levelUp;

		// The reward and info panels must exist before the store, because MenuChestStore hands
		// them to the store and to every chest prefab.
		ChestRewardPanel chestReward = MenuChestRewardPanel(canvas);
		ChestInfoPanel chestInfo = MenuChestInfoPanel(canvas);
		ChestStorePanel store = MenuChestStore(canvas, prefabs, chestInfo, chestReward);

		CardRewardPanel cardReward = Img("CardRewardPanel", canvas, false).gameObject.AddComponent<CardRewardPanel>();
		// This lone card gets its own CardCenter, while the eight cards of the chest reveal share
		// a single one.
		cardReward.card = MenuRewardCard("RewardCard", cardReward.transform, Obj("CardCenter", cardReward.transform));

		BuyPanel buy = Add<BuyPanel>("BuyPanel", canvas, false);
		buy.chestRewardPanel = chestReward;
		// NONE and FIRST get no buy package; only these four types can be bought.
		foreach (ChestType type in new ChestType[] { ChestType.COMMON, ChestType.SILVER, ChestType.RARE, ChestType.LEGENDARY })
		{
			// The object is named "Buy" plus the title-cased type, which is the name a Buy<Type>
			// tap looks for.
			ChestBuyPackage package = Img("Buy" + Util.ToTitleCase(type.ToString()), buy.transform).gameObject.AddComponent<ChestBuyPackage>();
			package.chestType = type;
			package.chestInfoPanel = chestInfo;
			package.textCost = Label("Cost", package.transform);
		}
		// Three coin and three gem packages, at indexes 0 to 2, which are the indexes
		// ClickedBuyCoin and ClickedBuyGem take.
		buy.textCoinPackages = new Text[3];
		buy.textGemPackages = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			buy.textCoinPackages[i] = Label("CoinPackage" + i, buy.transform);
			buy.textGemPackages[i] = Label("GemPackage" + i, buy.transform);
		}
		buy.textEffect = Label("BuyEffect", buy.transform);

		RewardPanel reward = Add<RewardPanel>("RewardPanel", canvas, false);
		// Seven daily labels: index i holds the label named Day(i + 1), so index 0 is Day1 and
		// index 6 is Day7.
		reward.textDays = new Text[7];
		for (int i = 0; i < 7; i++) reward.textDays[i] = Label("Day" + (i + 1), reward.transform);
		reward.textDailyStatus = Label("DailyStatus", reward.transform);
		reward.textQuests = new Text[3];
		// Quest labels follow the same scheme: index 0 is Quest1, which matches ClickedClaimQuest
		// indexes 0 to 2.
		for (int i = 0; i < 3; i++) reward.textQuests[i] = Label("Quest" + (i + 1), reward.transform);
		reward.textReward = Label("RewardEffect", reward.transform);

		SkillInfoPanel skill = Add<SkillInfoPanel>("SkillInfoPanel", canvas, false);
		skill.imageSkill = Img("SkillImage", skill.transform);
		skill.textName = Label("SkillName", skill.transform);
		skill.textLevel = Label("SkillLevel", skill.transform);
		skill.textCards = Label("SkillCards", skill.transform);
		skill.textDamage = Label("SkillDamage", skill.transform);
		skill.textCost = Label("SkillCost", skill.transform);
		skill.buttonUpgrade = MenuButton("ButtonUpgrade", skill.transform);
		skill.textXPGain = Label("XPGain", skill.transform);

		ArenaInfoPanel arenaInfo = Add<ArenaInfoPanel>("ArenaInfoPanel", canvas, false);
		// One ArenaInfo for each ArenaType value, named "Arena" plus the enum name, so adding a
		// value to the enum adds an entry here.
		foreach (ArenaType type in System.Enum.GetValues(typeof(ArenaType)))
		{
			ArenaInfo info = Img("Arena" + type, arenaInfo.transform).gameObject.AddComponent<ArenaInfo>();
			info.arenaType = type;
			info.textName = Label("Name", info.transform);
		}

		PlayerProfilePanel profile = Add<PlayerProfilePanel>("PlayerProfilePanel", canvas, false);
		profile.textWins = Label("Wins", profile.transform);
		profile.textWinStreak = Label("WinStreak", profile.transform);
		profile.textTrophies = Label("Trophies", profile.transform);
		profile.textHP = Label("HP", profile.transform);
		profile.textLevel = Label("ProfileLevel", profile.transform);
		profile.textFavoriteSkill = Label("FavoriteSkill", profile.transform);
		profile.textHighestBattlePoint = Label("HighestBattlePoint", profile.transform);
		profile.inputFieldName = MenuInputField("InputName", profile.transform);
		profile.arenaInfoPanel = arenaInfo;
		// The badge is a Button object, so it can be tapped to open the arena info panel wired
		// above.
		ArenaBadge badge = MenuButton("ArenaBadge", profile.transform).gameObject.AddComponent<ArenaBadge>();
		badge.textArena = Label("ArenaName", badge.transform);
		// All six tier images start hidden; at most the one for the player's arena needs to be
		// turned on.
		badge.imageBronze = Img("Bronze", badge.transform, false);
		badge.imageSilver = Img("Silver", badge.transform, false);
		badge.imageGold = Img("Gold", badge.transform, false);
		badge.imagePro = Img("Pro", badge.transform, false);
		badge.imageLegendary = Img("Legendary", badge.transform, false);
		badge.imageGod = Img("God", badge.transform, false);
		profile.arenaBadge = badge;

		SettingPanel setting = Add<SettingPanel>("SettingPanel", canvas, false);
		setting.imageMusicOn = Img("MusicOn", setting.transform);
		setting.imageMusicOff = Img("MusicOff", setting.transform);
		setting.imageSoundOn = Img("SoundOn", setting.transform);
		setting.imageSoundOff = Img("SoundOff", setting.transform);
		setting.imageVibrateOn = Img("VibrateOn", setting.transform);
		setting.imageVibrateOff = Img("VibrateOff", setting.transform);
		// The credits panel hangs under the canvas rather than the setting panel, so it can show
		// while the settings are hidden.
		setting.creditsPanel = Add<FullScreenPanel>("CreditsPanel", canvas, false);
		Label("Credits", setting.creditsPanel.transform, "Dragon battle game");

		// Built only after the dragon and its camera exist, since the panel takes both.
		CustomizePanel customize = MenuCustomizePanel(canvas, dragon, dragonCamera);

		FullScreenPanel history = Add<FullScreenPanel>("BattleHistoryPanel", canvas, false);

		SceneMainMenu menu = Add<SceneMainMenu>("SceneMainMenu", canvas);
		menu.topBar = topBar;
		menu.chestStorePanel = store;
		menu.cardRewardPanel = cardReward;
		menu.battleHistoryPanel = history;
		// The history text is a child of the history panel, though the field that holds it is on
		// the menu.
		menu.textBattleHistory = Label("BattleHistory", history.transform);
		// The private code field hangs under the menu object; a `type PrivateCode` command fills
		// it before ClickedFriendMatch reads it.
		menu.inputFieldCode = MenuInputField("PrivateCode", menu.transform);
		menu.buyPanel = buy;
		menu.rewardPanel = reward;
		menu.skillInfoPanel = skill;
		menu.playerProfilePanel = profile;
		menu.settingPanel = setting;
		menu.customizePanel = customize;
	}

	/// <summary>A button with its image; RectTransform because panels move buttons by anchoredPosition.</summary>
	static Button MenuButton(string name, Transform parent, bool active = true)
	{
		// The active flag reaches the image object, so a button built inactive is hidden together
		// with its image.
		Image image = Img(name, parent, active);
		image.gameObject.AddComponent<RectTransform>();
		Button button = image.gameObject.AddComponent<Button>();
		// With the image as target graphic, the button's state changes tint that image.
		button.targetGraphic = image;
		return button;
	}

	/// <summary>An input field with the Text that shows what was typed.</summary>
	static InputField MenuInputField(string name, Transform parent)
	{
		InputField field = Add<InputField>(name, parent);
		// Typed text is shown in this child label.
		field.textComponent = Label("Text", field.transform);
		return field;
	}

	/// <summary>
	/// The chest slots: four ChestContainers left to right, and one ChestPackage prefab per ChestType that
	/// ChestStorePanel copies into them. It waits inactive until the login has brought the chest keys
	/// (SceneMainMenu shows it).
	/// </summary>
	static ChestStorePanel MenuChestStore(Transform canvas, Transform prefabs, ChestInfoPanel chestInfo, ChestRewardPanel chestReward)
	{
		ChestStorePanel store = Add<ChestStorePanel>("ChestStorePanel", canvas, false);
		// The store sits 700 below the canvas centre.
		store.transform.localPosition = new Vector3(0, -700, 0);
		store.chestInfoPanel = chestInfo;
		store.chestContainers = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			store.chestContainers[i] = Add<ChestContainer>("Slot" + i, store.transform).gameObject;
			// x = -450 + 300 * i places the four slots at -450, -150, 150 and 450, spaced 300
			// apart and centred on the store.
			store.chestContainers[i].transform.localPosition = new Vector3(-450 + 300 * i, 0, 0);
		}
		// Six prefabs, one for each ChestType including NONE for an empty slot and FIRST, all
		// built under the inactive prefab holder.
		store.emptyChestPrefab = MenuChestPackage(prefabs, ChestType.NONE, chestReward);
		store.firstChestPrefab = MenuChestPackage(prefabs, ChestType.FIRST, chestReward);
		store.commonChestPrefab = MenuChestPackage(prefabs, ChestType.COMMON, chestReward);
		store.silverChestPrefab = MenuChestPackage(prefabs, ChestType.SILVER, chestReward);
		store.rareChestPrefab = MenuChestPackage(prefabs, ChestType.RARE, chestReward);
		store.legendaryChestPrefab = MenuChestPackage(prefabs, ChestType.LEGENDARY, chestReward);
		return store;
	}

	static ChestPackage MenuChestPackage(Transform prefabs, ChestType type, ChestRewardPanel chestReward)
	{
		// NONE is named "ChestEmpty"; every other type is "Chest" plus its title-cased name, the
		// name a Chest<Type>(Clone) tap looks for.
		ChestPackage package = Img(type == ChestType.NONE ? "ChestEmpty" : "Chest" + Util.ToTitleCase(type.ToString()), prefabs).gameObject.AddComponent<ChestPackage>();
		package.chestType = type;
		package.chestRewardPanel = chestReward;
		package.textName = Label("Name", package.transform, type == ChestType.NONE ? string.Empty : type + " CHEST");
		package.imageChest = Img("Image", package.transform);
		package.clockPanel = MenuClockPanel(package.transform, "Timer");
		package.textTimer = package.clockPanel.textSecondsRemain;
		package.imageGems = Img("GemsImage", package.transform, false);
		package.textGems = Label("GemsCost", package.transform);
		package.textGems.gameObject.SetActive(false);
		return package;
	}

	/// <summary>The hidden clock with its timer label (the slot's or the info panel's timer text).</summary>
	static ClockPanel MenuClockPanel(Transform parent, string timer)
	{
		// The timer label lives inside the inactive clock panel, so it stays hidden until the
		// panel is shown.
		ClockPanel clockPanel = Add<ClockPanel>("ClockPanel", parent, false);
		clockPanel.textSecondsRemain = Label(timer, clockPanel.transform);
		Clock clock = Add<Clock>("Clock", clockPanel.transform);
		clock.imageClockHand = Img("Hand", clock.transform);
		clock.pivot = Obj("Pivot", clock.transform);
		return clockPanel;
	}

	static RewardChest MenuRewardChest(string name, Transform parent)
	{
		RewardChest chest = Add<RewardChest>(name, parent);
		// All five chest images start inactive, with at most the one for the chest's type needing
		// to be turned on.
		chest.imageChestFirst = Img("First", chest.transform, false);
		chest.imageChestCommon = Img("Common", chest.transform, false);
		chest.imageChestSilver = Img("Silver", chest.transform, false);
		chest.imageChestRare = Img("Rare", chest.transform, false);
		chest.imageChestLegendary = Img("Legendary", chest.transform, false);
		// The particle emitter starts inactive as well.
		chest.dynamicEmitter = Add<SpriteParticleEmitter.DynamicEmitterUI>("Emitter", chest.transform, false);
		return chest;
	}

	static ChestInfoPanel MenuChestInfoPanel(Transform canvas)
	{
		// The panel is an Image, so it has a visible background.
		ChestInfoPanel panel = Img("ChestInfoPanel", canvas, false).gameObject.AddComponent<ChestInfoPanel>();
		Transform t = panel.transform;
		panel.rewardChest = MenuRewardChest("InfoChest", t);
		RewardInfo info = Add<RewardInfo>("RewardInfo", t);
		info.textAmountCoin = Label("AmountCoin", info.transform);
		info.textAmountGem = Label("AmountGem", info.transform);
		info.textAmountCard = Label("AmountCard", info.transform);
		info.textName = Label("ChestName", info.transform);
		panel.rewardInfo = info;
		panel.textWaitTime = Label("WaitTime", t);
		// All four action buttons start hidden; which ones appear depends on the chest's state.
		panel.buttonBuyNow = MenuButton("ButtonBuyNow", t, false);
		panel.buttonWatchAd = MenuButton("ButtonWatchAd", t, false);
		panel.buttonOpen = MenuButton("ButtonOpen", t, false);
		// ButtonUnlock is added on top of the Button, and its time label becomes a child of that
		// button.
		panel.buttonUnlock = MenuButton("ButtonUnlock", t, false).gameObject.AddComponent<ButtonUnlock>();
		panel.buttonUnlock.textTime = Label("UnlockTime", panel.buttonUnlock.transform);
		// The price image and text are children of Buy Now, so they appear and disappear with that
		// button.
		panel.imageGems = Img("PriceImage", panel.buttonBuyNow.transform);
		panel.textGems = Label("Price", panel.buttonBuyNow.transform);
		panel.clockPanel = MenuClockPanel(t, "InfoTimer");
		panel.textTimer = panel.clockPanel.textSecondsRemain;
		// The dialog is an inactive child of the info panel, so it can only show inside it.
		GameDialog dialog = Add<GameDialog>("GameDialog", t, false);
		dialog.textMessage = Label("Message", dialog.transform);
		panel.gameDialog = dialog;
		return panel;
	}

	/// <summary>The chest reveal: its own chest, and eight cards (coins, gems and up to six skills).</summary>
	static ChestRewardPanel MenuChestRewardPanel(Transform canvas)
	{
		Image image = Img("ChestRewardPanel", canvas, false);
		// The Button makes the whole reveal tappable, which is where the "ChestRewardPanel
		// Clicked" tap lands.
		image.gameObject.AddComponent<Button>();
		ChestRewardPanel panel = image.gameObject.AddComponent<ChestRewardPanel>();
		panel.rewardChest = MenuRewardChest("RewardChest", panel.transform);
		panel.rewardCardContainer = Obj("RewardCards", panel.transform);
		GameObject center = Obj("CardCenter", panel.transform);
		// The cards are not stored in any field; they can only be reached as the children of
		// rewardCardContainer, so their count comes from this loop.
		for (int i = 0; i < 8; i++) MenuRewardCard("Card" + i, panel.rewardCardContainer.transform, center);
		return panel;
	}

	static RewardCard MenuRewardCard(string name, Transform parent, GameObject center)
	{
		// The card is an Image, and its skill image sits under SkillMask, so the mask object
		// controls what part of the skill shows.
		RewardCard card = Img(name, parent).gameObject.AddComponent<RewardCard>();
		card.imageCoins = Img("CoinsIcon", card.transform);
		card.imageGems = Img("GemsIcon", card.transform);
		card.skillMask = Obj("SkillMask", card.transform);
		card.imageSkill = Img("Skill", card.skillMask.transform);
		card.textName = Label("Name", card.transform);
		card.textAmount = Label("Amount", card.transform);
		card.center = center;
		return card;
	}

	/// <summary>
	/// Part buttons slide in 290 from the left on Show. The selectors start active so their Start finds
	/// their buttons, then hide themselves.
	/// </summary>
	static CustomizePanel MenuCustomizePanel(Transform canvas, DragonSkin dragon, GameObject dragonCamera)
	{
		// Unlike the other overlay panels, this one starts active, so its selectors wake up with
		// the scene.
		CustomizePanel panel = Add<CustomizePanel>("CustomizePanel", canvas);
		Transform t = panel.transform;
		panel.dragonSkin = dragon;
		panel.dragonCamera = dragonCamera;
		// The five part buttons are stacked from y 300 down to -300, 150 apart, in the order head,
		// neck, body, tail, effect.
		panel.buttonHead = MenuSkinSelectButton("ButtonHead", t, SkinType.HEAD, 300);
		panel.buttonNeck = MenuSkinSelectButton("ButtonNeck", t, SkinType.NECK, 150);
		panel.buttonBody = MenuSkinSelectButton("ButtonBody", t, SkinType.BODY, 0);
		panel.buttonTail = MenuSkinSelectButton("ButtonTail", t, SkinType.TAIL, -150);
		panel.buttonEffect = MenuSkinSelectButton("ButtonEffect", t, SkinType.EFFECT, -300);
		panel.buttonOkay = MenuButton("ButtonOkay", t, false);

		SkinColorSelector color = Add<SkinColorSelector>("ColorSelector", t);
		color.dragonSkin = dragon;
		// One SkinButton for each DragonColor value, named "Color" plus the enum name, which is
		// what ClickedSkin targets.
		foreach (DragonColor c in System.Enum.GetValues(typeof(DragonColor)))
		{
			SkinButton button = Add<SkinButton>("Color" + c, color.transform);
			button.color = c;
			button.image = Img("Image", button.transform);
			button.imageSelected = Img("Selected", button.transform);
			button.imageLock = Img("Lock", button.transform);
		}
		panel.skinColorSelector = color;

		SkinTypeSelector type = Add<SkinTypeSelector>("TypeSelector", t);
		type.dragonSkin = dragon;
		// Three type buttons, numbered 0 to 2 by typeIndex and named Type0 to Type2.
		for (int i = 0; i < 3; i++)
		{
			SkinTypeButton button = Add<SkinTypeButton>("Type" + i, type.transform);
			button.typeIndex = i;
			button.imageSelected = Img("Selected", button.transform);
			button.buttonBuy = MenuButton("Buy", button.transform);
			button.textCost = Label("Cost", button.transform);
		}
		panel.skinTypeSelector = type;

		SkinEffectSelector effect = Add<SkinEffectSelector>("EffectSelector", t);
		effect.dragonSkin = dragon;
		// The number of effect buttons follows the dragon's effectPrefabs array: the menu dragon
		// was built with a prefab holder and so has 4, while a dragon built without one would have
		// 0 and get no effect buttons.
		for (int i = 0; i < dragon.effectPrefabs.Length; i++)
		{
			SkinEffectButton button = Add<SkinEffectButton>("Effect" + i, effect.transform);
			button.typeIndex = i;
			button.imageSelected = Img("Selected", button.transform);
			button.buttonBuy = MenuButton("Buy", button.transform);
			button.textCost = Label("Cost", button.transform);
		}
		panel.skinEffectSelector = effect;
		return panel;
	}

	static SkinSelectButton MenuSkinSelectButton(string name, Transform parent, SkinType skinType, float y)
	{
		SkinSelectButton button = Add<SkinSelectButton>(name, parent);
		// Each button starts at x -690, 400 further left than -290.
		button.transform.localPosition = new Vector3(-290 - 400, y, 0);
		button.skinType = skinType;
		button.imageSelected = Img("Selected", button.transform);
		return button;
	}
}
