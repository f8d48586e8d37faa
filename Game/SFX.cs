/*
 * Holds the SmartFox client connection to the game server. It connects and logs in under a login
 * name that persists between sessions, then routes the server's replies into PlayerProfile,
 * AppManager, GameManager and the UI panels. Start registers the event listeners, and Update pumps
 * the queued events, so every handler runs on Unity's main thread. After ConnectToServer, control
 * passes through OnConnection, Login and RequestToLogin to OnLogin, which loads the starting state
 * and starts the heartbeat. Send methods wrap their arguments in an SFSObject as an
 * ExtensionRequest, and OnExtensionResponse dispatches the replies by their cmd string.
 */
using System;
using System.Collections.Generic;
using SA.iOS.UIKit;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using UnityEngine;
using UnityEngine.Analytics;

public class SFX : MonoBehaviour {

	/// <summary>
	/// Read once, when the class is first used; a SFX_HOST environment variable overrides the
	/// built-in default, and ConnectToServer resolves the host with ResolveIPv4Address before
	/// connecting.
	/// </summary>
	private static readonly string IP = System.Environment.GetEnvironmentVariable("SFX_HOST") ?? "203.0.113.10";
	private static readonly int PORT = 9933;
	private static readonly string ZONE = "DragonTrainer";
	/// <summary>
	/// Used as both the initial delay and the repeat period of the InvokeRepeating call in OnLogin.
	/// </summary>
	private static readonly int HEARTBEAT_INTERVAL = 15; // seconds between consecutive heartbeat messages
	/// <summary>
	/// PlayerPrefs key for the login name; the first successful connection stores the device's
	/// unique identifier under it, so later sessions log in with the same name.
	/// </summary>
	private static readonly string PREF_LOGIN_NAME = "LOGIN_NAME";
	
	/// <summary>
	/// Filled by getInstance on its first call and reused afterwards.
	/// </summary>
	private static SFX instance;
	private SmartFox server = new SmartFox();
	/// <summary>
	/// Set by the LOGIN and LOGOUT events and cleared by ConnectToServer; while it is null, Login
	/// sends a login request directly instead of logging out first.
	/// </summary>
	private SFSUser user;
	/// <summary>
	/// Name waiting to be used for a login, with empty meaning none is pending; OnLogout checks it
	/// to decide whether to log in again, and OnLogin clears it.
	/// </summary>
	private string pendingLoginName = string.Empty;
	
	/// <summary>
	/// Finds the SFX component in the scene on the first call and caches it; when several exist it
	/// logs a message and keeps the first one returned.
	/// </summary>
	public static SFX getInstance() {
		if (instance == null) {
			var objs = FindObjectsOfType(typeof(SFX));
			if (objs.Length > 1) Debug.Log("More than one instance of SFX was created");
			instance = (SFX)objs[0];
		}
		return instance;
	}
	
	//----------------------------------------------------------
	// Initialization callback methods
	//----------------------------------------------------------

	void Start() {
		// With ThreadSafeMode on, the client queues events instead of firing them on its network
		// thread; ProcessEvents in Update dispatches them, so handlers can safely touch Unity
		// objects.
		server.ThreadSafeMode = true;
		// Listeners are attached here, before any ConnectToServer call can produce events.
		server.AddEventListener(SFSEvent.CONNECTION, OnConnection);
		server.AddEventListener(SFSEvent.LOGIN, OnLogin);
		server.AddEventListener(SFSEvent.LOGOUT, OnLogout);
		server.AddEventListener(SFSEvent.LOGIN_ERROR, OnLoginError);
		server.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
		
	}
	
	/// <summary>
	/// Runs every frame, so a queued server event waits at most one frame before its handler runs.
	/// </summary>
	void Update() {
		server.ProcessEvents();
	}
	
	public void ConnectToServer() {
		Debug.Log("SFX Connecting to Server: ip=" + IP + ", port=" + PORT);
		// Clearing the user makes the login after this connection go straight to RequestToLogin
		// rather than sending a logout first.
		user = null;
		server.Connect(NetworkUtility.ResolveIPv4Address(IP), PORT);
	}

	private void OnConnection(BaseEvent e) {
		if ((Boolean)e.Params["success"]) {
			Debug.Log("SFX Connection established");
			// The login name is created only when the key is missing, so it stays the same from
			// one session to the next.
			if (!PlayerPrefs.HasKey(PREF_LOGIN_NAME)) {
				PlayerPrefs.SetString(PREF_LOGIN_NAME, SystemInfo.deviceUniqueIdentifier);
			}
			Login(PlayerPrefs.GetString(PREF_LOGIN_NAME));
		}
		else {
			Debug.Log("SFX Connection failed: " + e.Params["errorMessage"]);
			// On failure the player only sees an alert; its Ok button does nothing, and no retry
			// starts here.
			ISN_UIAlertController alert = new ISN_UIAlertController("Connection Error", "Failed to connect to the server. Please check your Internet connection.", ISN_UIAlertControllerStyle.Alert);
			ISN_UIAlertAction okAction = new ISN_UIAlertAction("Ok", ISN_UIAlertActionStyle.Default, ()=>{});
			alert.AddAction(okAction);
			alert.Present();
		}
	}
	
	private void Login(string loginName) {
		// Stored before branching because on the logout path the login is sent later by OnLogout,
		// which reads this field.
		pendingLoginName = loginName;
		if (user == null) {
			Debug.Log("SFX requesting to login");
			RequestToLogin();
		}
		else {
			Debug.Log("SFX requesting to log out");
			// The login then continues in OnLogout once the server confirms the logout.
			server.Send(new LogoutRequest());
		}
	}
	
	private void RequestToLogin() {
		Debug.Log("SFX logging into zone " + ZONE + " with loginName=" + pendingLoginName);
		// Client details go along as login parameters; the password is empty and the zone is
		// fixed.
		ISFSObject loginParams = new SFSObject();
		loginParams.PutUtfString("version", Application.version);
		loginParams.PutUtfString("deviceModel", SystemInfo.deviceModel);
		loginParams.PutUtfString("operatingSystem", SystemInfo.operatingSystem);
		loginParams.PutUtfString("language", Application.systemLanguage.ToString());
		server.Send(new LoginRequest(pendingLoginName, string.Empty, ZONE, loginParams));
	}
	
	private void OnLogin(BaseEvent e) {
		// Clearing the pending name stops a later LOGOUT event from starting another login.
		pendingLoginName = string.Empty;
		user = (SFSUser)e.Params["user"];
		Debug.Log("SFX Logged in successfully: " + user);
		
		// The login reply carries the whole starting state; each key read below must be present
		// with the matching type, otherwise the rest of this method does not run.
		ISFSObject resObj = (SFSObject)e.Params["data"];
		int wins = resObj.GetInt("wins");
		int losses = resObj.GetInt("losses");
		int trophies = resObj.GetInt("trophies");
		int highestTrophies = resObj.GetInt("highestTrophies");
		int coins = resObj.GetInt("coins");
		int gems = resObj.GetInt("gems");
		int xp = resObj.GetInt("xp");
		int xpNext = resObj.GetInt("xpNext");
		int level = resObj.GetInt("level");
		int hp = resObj.GetInt("hp");
		string chestKeys = resObj.GetUtfString("chestKeys");
		int maxSkillLevel = resObj.GetInt("maxSkillLevel");
		string skinTypeUnlock = resObj.GetUtfString("skinTypeUnlock");
		string skinEffectUnlock = resObj.GetUtfString("skinEffectUnlock");
		ArenaType arenaType = Util.ParseEnum<ArenaType>(resObj.GetUtfString("arenaType"));
		string lastDailyClaim = resObj.GetUtfString("lastDailyClaim");

		// The profile is initialised before RefreshPlayerSkills, which fills the skill and passive
		// dictionaries of this same profile.
		PlayerProfile.getInstance().Init(user.Id, wins, losses, trophies, highestTrophies, coins, gems, xp, xpNext, level, hp, chestKeys, maxSkillLevel, skinTypeUnlock, skinEffectUnlock, arenaType, lastDailyClaim);
		AppManager.getInstance().SetCoinPackages(resObj.GetIntArray("coinPackages"));
		AppManager.getInstance().SetCoinPackageCosts(resObj.GetIntArray("coinPackageCosts"));
		AppManager.getInstance().SetGemPackages(resObj.GetIntArray("gemPackages"));
		// Each chest's coin cost is keyed by the chest type's name; for example, the COMMON cost
		// is read from "COMMON".
		AppManager.getInstance().SetChestCoinCost(ChestType.COMMON, resObj.GetInt(ChestType.COMMON.ToString()));
		AppManager.getInstance().SetChestCoinCost(ChestType.SILVER, resObj.GetInt(ChestType.SILVER.ToString()));
		AppManager.getInstance().SetChestCoinCost(ChestType.RARE, resObj.GetInt(ChestType.RARE.ToString()));
		AppManager.getInstance().SetChestCoinCost(ChestType.LEGENDARY, resObj.GetInt(ChestType.LEGENDARY.ToString()));
		AppManager.getInstance().SetChestUnlocked(resObj.GetUtfString("chestUnlocked"));
		RefreshPlayerSkills(resObj);
		AppManager.getInstance().SetArenaInfo(resObj.GetUtfString("arenaInfo"));
		AppManager.getInstance().SetDailyReward(resObj.GetUtfString("dailyReward"));
		AppManager.getInstance().SetQuestArray(resObj.GetUtfString("quest"));
		AppManager.getInstance().SetQuestWaitTime(resObj.GetInt("questWaitTime"));
		// Asset downloading runs as a coroutine on this component and starts only after the
		// profile and store data are in place; the heartbeat scheduled next first fires after
		// HEARTBEAT_INTERVAL seconds.
		StartCoroutine(AssetBundleLoader.getInstance().DownloadRequiredAssets());
		
		// schedule to send heart beat message to the server
		InvokeRepeating("SendHeartbeatMessage", HEARTBEAT_INTERVAL, HEARTBEAT_INTERVAL);
	}
	
	private void OnLogout(BaseEvent e) {
		// When pendingLoginName is non-empty, a login was waiting for this logout, and it is sent
		// now.
		user = (SFSUser)e.Params["user"];
		Debug.Log("SFX Logged out successfully: " + user);
		if (!pendingLoginName.Equals(string.Empty)) RequestToLogin();
	}
	
	private void OnLoginError(BaseEvent e) {
		string error = e.Params["errorMessage"].ToString();
		Debug.Log("SFX Login failed: " + error);
		// Only CLIENT_OUTDATED gets its own alert, which opens the store page; every other login
		// error shows the maintenance alert, whose Ok quits the application.
		if (error.Equals(LoginError.CLIENT_OUTDATED.ToString())) {
			ISN_UIAlertController alert = new ISN_UIAlertController("Login Error", "A new version is available. Please upgrade.", ISN_UIAlertControllerStyle.Alert);
			ISN_UIAlertAction okAction = new ISN_UIAlertAction("Ok", ISN_UIAlertActionStyle.Default, ()=>{ISN_UIApplication.OpenURL(AppManager.APP_STORE_URL);});
			alert.AddAction(okAction);
			alert.Present();
		}
		else {
			// Server must be undergoing maintenance
			ISN_UIAlertController alert = new ISN_UIAlertController("Login Error", "Server is under maintenance. Please come back later.", ISN_UIAlertControllerStyle.Alert);
			ISN_UIAlertAction okAction = new ISN_UIAlertAction("Ok", ISN_UIAlertActionStyle.Default, ()=>{Application.Quit();});
			alert.AddAction(okAction);
			alert.Present();
		}
		
	}
	
	/// <summary>
	/// Called by name through InvokeRepeating, so renaming it breaks the schedule; it sends nothing
	/// while disconnected, but nothing here cancels the repeating call.
	/// </summary>
	public void SendHeartbeatMessage() {
		Debug.Log("SendHeartbeatMessage: SFX Connected=" + server.IsConnected);
		if (server.IsConnected) {
			SendRequest(new ExtensionRequest("heartbeat", new SFSObject()));
		}
	}
	
	/// <summary>
	/// The reply arrives as onBattleHistory and is displayed only when the main menu scene is
	/// present.
	/// </summary>
	public void SendBattleHistoryRequest() {
		SendRequest(new ExtensionRequest("getBattleHistory", new SFSObject()));
	}
	
	public void SendCompleteLesson(int stars) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("stars", stars);
		SendRequest(new ExtensionRequest("completeLesson", reqObj));
	}
	
	public void SendUpgradeSkill(SkillType type) {
		ISFSObject reqObj = new SFSObject();
		// Enum values are sent as their names and parsed back with Util.ParseEnum when replies
		// name them.
		reqObj.PutUtfString("skillType", type.ToString());
		SendRequest(new ExtensionRequest("upgradeSkill", reqObj));
	}

	public void SendBuySkinType(SkinType skinType, int typeIndex) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutUtfString("skinType", skinType.ToString());
		reqObj.PutInt("typeIndex", typeIndex);
		SendRequest(new ExtensionRequest("buySkinType", reqObj));
	}

	public void SendBuySkinEffect(int index) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("index", index);
		SendRequest(new ExtensionRequest("buySkinEffect", reqObj));
	}

	/// <summary>
	/// Answered by onUnlockChest, which stores the new unlock string and updates ChestStorePanel.
	/// </summary>
	public void SendUnlockChestRequest(int chestIndex) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("chestIndex", chestIndex);
		SendRequest(new ExtensionRequest("unlockChest", reqObj));
	}
	
	/// <summary>
	/// The onOpenChest handler shows a reply with a negative chestIndex in BuyPanel by its
	/// chestType, and any other reply in ChestStorePanel by slot.
	/// </summary>
	public void SendOpenChestRequest(int chestIndex, ChestType chestType, bool purchase) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("chestIndex", chestIndex);
		reqObj.PutUtfString("chestType", chestType.ToString());
		reqObj.PutBool("purchase", purchase);
		SendRequest(new ExtensionRequest("openChest", reqObj));
	}	

	public void SendWatchedAdRequest() {
		SendRequest(new ExtensionRequest("watchedAd", new SFSObject()));		
	}
	
	public void SendBuyCardRequest(SkillType skillType, int count) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutUtfString("skillType", skillType.ToString());
		reqObj.PutInt("count", count);
		SendRequest(new ExtensionRequest("buyCard", reqObj));		
	}
	
	public void SendBuyCoinRequest(int number) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("packageId", number);
		SendRequest(new ExtensionRequest("buyCoin", reqObj));		
	}
	
	/// <summary>
	/// The receipt is forwarded as a string; the profile's gem count changes only when onBuyGem
	/// arrives.
	/// </summary>
	public void SendBuyGemRequest(PurchasePlatform platform, string packageId, string receipt) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutUtfString("platform", platform.ToString());
		reqObj.PutUtfString("packageId", packageId);
		reqObj.PutUtfString("receipt", receipt);
		SendRequest(new ExtensionRequest("buyGem", reqObj));
	}
	
	public void SendClaimDailyReward(int day) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("day", day);
		SendRequest(new ExtensionRequest("claimDailyReward", reqObj));
	}

	public void SendClaimQuestReward(int index) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("questIndex", index);
		SendRequest(new ExtensionRequest("claimQuestReward", reqObj));
	}
	
	public void SendGameAction(SkillType skill) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutUtfString("action", skill.ToString());
		SendRequest(new ExtensionRequest("action", reqObj));	
	}
	
	/// <summary>
	/// Sends the player's name, selected skills, skins and passive from PlayerProfile; friendMatch
	/// picks the friendMatch command with privateCode, otherwise quickJoin is sent. Each selected
	/// skill is then logged to Unity Analytics.
	/// </summary>
	public void SendStartGame(bool tutorial, bool friendMatch = false, string privateCode = "") {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutUtfString("playerName", PlayerProfile.getInstance().GetName());
		reqObj.PutUtfString("offenseSkills", PlayerProfile.getInstance().GetSelectedOffense());
		reqObj.PutUtfString("defenseSkills", PlayerProfile.getInstance().GetSelectedDefense());
		reqObj.PutUtfString("skinNeck", PlayerProfile.getInstance().GetSkin(SkinType.NECK));
		reqObj.PutUtfString("skinHead", PlayerProfile.getInstance().GetSkin(SkinType.HEAD));
		reqObj.PutUtfString("skinBody", PlayerProfile.getInstance().GetSkin(SkinType.BODY));
		reqObj.PutUtfString("skinTail", PlayerProfile.getInstance().GetSkin(SkinType.TAIL));
		reqObj.PutInt("skinEffect", PlayerProfile.getInstance().GetSkinEffect());
		reqObj.PutUtfString("passive", PlayerProfile.getInstance().GetSelectedPassive().ToString());
		reqObj.PutBool("tutorial", tutorial);
	 	if (friendMatch) {
			reqObj.PutUtfString("privateCode", privateCode);
			getInstance().SendRequest(new ExtensionRequest("friendMatch", reqObj));
	 	} else {
		 	getInstance().SendRequest(new ExtensionRequest("quickJoin", reqObj));
	 	}
		
		// Log selected skills
		foreach (string skill in PlayerProfile.getInstance().GetSelectedOffense().Split(';')) {
			Analytics.CustomEvent("skillSelected", new Dictionary<string, object> { {"skill", skill}, {"playerLevel", PlayerProfile.getInstance().GetLevel()}, {"arenaLevel", PlayerProfile.getInstance().GetArenaLevel()} });
		}
		foreach (string skill in PlayerProfile.getInstance().GetSelectedDefense().Split(';')) {
			Analytics.CustomEvent("skillSelected", new Dictionary<string, object> { {"skill", skill}, {"playerLevel", PlayerProfile.getInstance().GetLevel()}, {"arenaLevel", PlayerProfile.getInstance().GetArenaLevel()} });
		}
	}

	public void SendGameMessage(int index) {
		ISFSObject reqObj = new SFSObject();
		reqObj.PutInt("messageIndex", index);
		SendRequest(new ExtensionRequest("speak", reqObj));	
	}
	
	/// <summary>
	/// Disconnects only when a connection is open.
	/// </summary>
	private void OnApplicationQuit() {
		Debug.Log("Application ending after " + (int)Time.time + " seconds");
		if (server.IsConnected)
			server.Disconnect();
	}
	
	/// <summary>
	/// Every extension request passes through this method; login and logout requests go straight to
	/// server.Send.
	/// </summary>
	public void SendRequest(ExtensionRequest request) {
		server.Send(request);
	}
	
	private void OnExtensionResponse(BaseEvent e) {
		// The whole dispatch sits inside a try, so a malformed reply or an absent panel is logged
		// instead of escaping the event handler.
		try {
			string cmd = (string)e.Params["cmd"];
			ISFSObject obj = (SFSObject)e.Params["params"];
			
			Debug.Log("SFX OnExtensionResponse received cmd: " + cmd);
		
			// Looked up once per response and null outside the main menu; the cases that use it
			// check for null first.
			SceneMainMenu sceneMainMenu = (SceneMainMenu)FindObjectOfType(typeof(SceneMainMenu));
			
			switch (cmd) {
				// Start game cases
				case "onStartGame":
					GameManager.getInstance().StartGame(obj);
					break;
				// Game action cases
				case "onAction":
					// HandleAction runs as a coroutine on this component, so it carries on across
					// frames after the switch returns.
					StartCoroutine(GameManager.getInstance().HandleAction(obj));
					break;
				case "onPlayerAction":
					GameManager.getInstance().HandlePlayerAction(obj);
					break;
				case "onPlayerLeave":
					GameManager.getInstance().HandlePlayerLeave(obj);
					break;
				// Store action cases
				case "onBattleHistory":
					if (sceneMainMenu != null) {
						sceneMainMenu.ShowBattleHistory(obj.GetUtfString("battleHistory"));
					}
					break;
					
				case "onSkillUpgrade":
					SoundManager.getInstance().PlayUpgradeCard();
					// The coins field in this reply is the amount spent and is subtracted from the
					// profile.
					PlayerProfile.getInstance().DecrementCoins(obj.GetInt("coins"));
					
					SkillType skillType = Util.ParseEnum<SkillType>(obj.GetUtfString("skillType"));
					// The skill must already have a dictionary entry, created by
					// RefreshPlayerSkills; its fields are overwritten in place.
					PlayerProfile.getInstance().GetSkillDict()[skillType].level = obj.GetInt("level");
					PlayerProfile.getInstance().GetSkillDict()[skillType].card = obj.GetInt("card");
					PlayerProfile.getInstance().GetSkillDict()[skillType].cardRequired = obj.GetInt("cardRequired");
					PlayerProfile.getInstance().GetSkillDict()[skillType].costRequired = obj.GetInt("costRequired");
					PlayerProfile.getInstance().GetSkillDict()[skillType].damage = obj.GetInt("damage");
					break;
				case "onUnlockChest":
					// Update UI to reflect chest unlocking
					string chestUnlocked = obj.GetUtfString("chestUnlocked");
					AppManager.getInstance().SetChestUnlocked(chestUnlocked);
					ChestStorePanel chestStorePanel = (ChestStorePanel)FindObjectOfType(typeof(ChestStorePanel));
					// Passes false here; onWatchedAd runs the same steps but passes true.
					chestStorePanel.UnlockChest(false);
					break;
				case "onOpenChest":
					int chestIndex = obj.GetInt("chestIndex");
					string chestKeys = obj.GetUtfString("chestKeys");
					int coins = obj.GetInt("coins");
					int gems = obj.GetInt("gems");
					string skillRewards = obj.GetUtfString("skillRewards");
					PlayerProfile.getInstance().DecrementGems(obj.GetInt("gemsCost"));
					
					// Clear unlocked chest if the opened chest matches the unlocked chest
					string chestInfo = AppManager.getInstance().GetChestUnlocked();
					// The stored unlock string starts with the chest index before ';', so "2;..."
					// is cleared when chestIndex is 2; an empty string is skipped before int.Parse
					// can see it.
					if (!chestInfo.Equals(string.Empty) && int.Parse(chestInfo.Split(';')[0]) == chestIndex) {
						AppManager.getInstance().SetChestUnlocked(string.Empty);
					}

					
					// A negative index routes to BuyPanel, where the chest is identified by its
					// chestType instead of a slot.
					if (chestIndex >= 0) {
						ChestStorePanel chestStorePanel2 = (ChestStorePanel)FindObjectOfType(typeof(ChestStorePanel));
						chestStorePanel2.OpenChest(chestIndex, chestKeys, coins, gems, skillRewards);
					}
					else {
						BuyPanel buyPanel = (BuyPanel)FindObjectOfType(typeof(BuyPanel));
						ChestType chestType = Util.ParseEnum<ChestType>(obj.GetUtfString("chestType"));
						buyPanel.OpenChest(chestType, chestKeys, coins, gems, skillRewards);
					}
					break;
				case "onWatchedAd":
					// Update UI to reflect chest unlocking
					AppManager.getInstance().SetChestUnlocked(obj.GetUtfString("chestUnlocked"));
					ChestStorePanel chestStorePanel3 = (ChestStorePanel)FindObjectOfType(typeof(ChestStorePanel));
					chestStorePanel3.UnlockChest(true);
					break;
				case "onSkinTypeUnlock":
					PlayerProfile.getInstance().SetSkinTypeUnlock(obj.GetUtfString("skinTypeUnlock"));
					SkinTypeSelector skinTypeSelector = (SkinTypeSelector)FindObjectOfType(typeof(SkinTypeSelector));
					skinTypeSelector.SkinTypeUnlocked();
					PlayerProfile.getInstance().DecrementGems(obj.GetInt("gemsCost"));
					break;
				case "onSkinEffectUnlock":
					PlayerProfile.getInstance().SetSkinEffectUnlock(obj.GetUtfString("skinEffectUnlock"));
					SkinEffectSelector skinEffectSelector = (SkinEffectSelector)FindObjectOfType(typeof(SkinEffectSelector));
					skinEffectSelector.SkinEffectUnlocked();
					PlayerProfile.getInstance().DecrementGems(obj.GetInt("gemsCost"));
					break;
				case "onBuyCoin":
					// Here coins is the amount gained and gems the amount spent; the effect plays
					// only when a BuyPanel exists.
					int packageId = obj.GetInt("packageId");
					int newCoins = obj.GetInt("coins");
					int gemsCost = obj.GetInt("gems");
					PlayerProfile.getInstance().IncrementCoins(newCoins);
					PlayerProfile.getInstance().DecrementGems(gemsCost);
					BuyPanel buyPanel2 = (BuyPanel)FindObjectOfType(typeof(BuyPanel));
					if (buyPanel2 != null) {
						buyPanel2.ShowCoinsEffect(packageId, newCoins);
					}
					break;
				case "onBuyGem":
					int newGems = obj.GetInt("gems");
					PlayerProfile.getInstance().IncrementGems(newGems);
					BuyPanel buyPanel3 = (BuyPanel)FindObjectOfType(typeof(BuyPanel));
					if (buyPanel3 != null) {
						string packageId2 = obj.GetUtfString("packageId");
						buyPanel3.ShowGemsEffect(packageId2, newGems);
					}
					break;
				case "onBuyCard":
					// Coins are deducted even without the main menu; only the card reward display
					// depends on it.
					PlayerProfile.getInstance().DecrementCoins(obj.GetInt("coinsCost"));
					if (sceneMainMenu != null) {
						SkillType skillType2 = Util.ParseEnum<SkillType>(obj.GetUtfString("skillType"));
						int cards = obj.GetInt("count");
						sceneMainMenu.ShowCardReward(skillType2, cards);
					}
					break;
				case "onDailyReward":
					int dailyIndex = obj.GetInt("day");
					PlayerProfile.getInstance().SetLastDailyClaim(obj.GetUtfString("lastDailyClaim"));
					SkillType dailySkillType = SkillType.NONE;
					// When skillType is absent, SkillType.NONE is passed on to HandleReward.
					if (obj.ContainsKey("skillType")) dailySkillType = Util.ParseEnum<SkillType>(obj.GetUtfString("skillType"));
					HandleReward(RewardComponent.DAILY_REWARD, dailyIndex, Util.ParseEnum<RewardType>(obj.GetUtfString("rewardType")), obj.GetInt("rewardAmount"), dailySkillType);
					break;
				case "onQuestReward":
					int questIndex = obj.GetInt("questIndex");
					SkillType questSkillType = SkillType.NONE;
					if (obj.ContainsKey("skillType")) questSkillType = Util.ParseEnum<SkillType>(obj.GetUtfString("skillType"));
					HandleReward(RewardComponent.QUEST_REWARD, questIndex, Util.ParseEnum<RewardType>(obj.GetUtfString("rewardType")), obj.GetInt("rewardAmount"), questSkillType);
					// The quest list is replaced after the reward has been handed off.
					AppManager.getInstance().SetQuestArray(obj.GetUtfString("quest"));
					break;
				case "onQuestUpdate":
					AppManager.getInstance().SetQuestArray(obj.GetUtfString("quest"));
					break;
				case "onOutOfCoins":
					NotifyMessage.getInstance().Show("Not enough Coins for the purchase.", false);
					break;
				case "onOutOfGems":
					NotifyMessage.getInstance().Show("Not enough Gems for the purchase.", false);
					break;
				case "onLessonAward":
					int lessonXp = obj.GetInt("xp");
					int lessonCoins = obj.GetInt("coins");
					int lessonStars = obj.GetInt("stars");
					// Only coins are added to the profile here; xp and stars are passed to the
					// panel for display.
					PlayerProfile.getInstance().IncrementCoins(lessonCoins);
					LessonCompletePanel.getInstance().Show(lessonStars, lessonXp, lessonCoins);
					break;
				case "onXpGain":
					// May include if the user leveled up as well
					int xpGain = obj.GetInt("xp");
					PlayerProfile.getInstance().IncrementXP(xpGain);
					// If skill info panel is shown, show the XP gain effect
					SkillInfoPanel skillInfoPanel = (SkillInfoPanel)FindObjectOfType(typeof(SkillInfoPanel));
					if (skillInfoPanel != null && skillInfoPanel.IsShown()) skillInfoPanel.ShowXPGainEffect(xpGain);
					
					// The level-up fields are read only when leveledUp is true.
					bool leveledUp = obj.GetBool("leveledUp");
					if (leveledUp) {
						// Create level up info
						LevelUpInfo levelUpInfo = new LevelUpInfo(PlayerProfile.getInstance().GetHP(), obj.GetInt("hpBonus"));
						AppManager.getInstance().SetLevelUpInfo(levelUpInfo);
						// Update player profile
						PlayerProfile.getInstance().LevelUp(obj.GetInt("newLevel"), obj.GetInt("newXp"), obj.GetInt("newXpNext"), obj.GetInt("hpBonus"));
						// Skills are rebuilt from this reply, so any skill key missing from it
						// comes back locked.
						RefreshPlayerSkills(obj);
					}
					break;
				case "onMessage":
					int messageIndex = obj.GetInt("messageIndex");
					GameManager.getInstance().HandleMessage(messageIndex);
					break;
				// Heartbeat replies need no handling; listing them keeps them out of the default
				// warning.
				case "onHeartbeat":
					break;
				case "onError":
					string errorName = obj.GetUtfString("name");
					string errorMessage = obj.GetUtfString("message");
					Debug.LogError("onError: " + errorName + " -> " + errorMessage);
					// Only "Server Maintenance" sets a flag; every other error is just logged.
					if (errorName.Equals("Server Maintenance")) {
						AppManager.serverMaintenance = true;
					}
					break;
				default :
					Debug.LogWarning("SFX OnExtensionResponse received unrecognized command: " + cmd);
					break;
			}
		}
		catch (Exception exception) {
			Debug.LogError("OnExtensionResponse encountered exception " + exception);
		}
	}
	
	/// <summary>
	/// Card rewards go to the main menu's card display, and any other reward type goes to
	/// RewardPanel; daily rewards also schedule a DAILY_REWARD notification.
	/// </summary>
	private void HandleReward(RewardComponent component, int index, RewardType rewardType, int rewardAmount, SkillType skillType) {
		if (rewardType == RewardType.CARDS) {
			// Get reference to Main Menu scene
			SceneMainMenu sceneMainMenu = (SceneMainMenu)FindObjectOfType(typeof(SceneMainMenu));
			if (sceneMainMenu != null) {
				sceneMainMenu.ShowCardReward(skillType, rewardAmount);
			}
		}
		else {
			RewardPanel rewardPanel = (RewardPanel)FindObjectOfType(typeof(RewardPanel));
			rewardPanel.HandleReward(component, rewardType, index, rewardAmount);
		}
		// Schedule notification
		if (component == RewardComponent.DAILY_REWARD) {
			NotifyManager.getInstance().ScheduleNotification(NotifyManager.NotifyType.DAILY_REWARD, "Your daily reward is here!", 24);
		}
		
	}
	
	/// <summary>
	/// Clears and rebuilds the profile's skill and passive dictionaries, giving an entry to every
	/// SkillType except NONE and CHARGE and to every PassiveType except NONE. A type whose name is
	/// a key in obj is unlocked with the data sent; a missing one gets a locked default.
	/// </summary>
	public void RefreshPlayerSkills(ISFSObject obj) {
		// Refresh dictionaries in P rofile
		PlayerProfile.getInstance().GetSkillDict().Clear();
		foreach (SkillType skillType in Enum.GetValues(typeof(SkillType))) {
			if (skillType == SkillType.NONE || skillType == SkillType.CHARGE) continue;
			SkillInfo info;
			if (obj.ContainsKey(skillType.ToString())) {
				// Indexed up to [6], so the array needs at least seven entries, numeric except the
				// category; for example, "3" in [0] and "10" in [1] become level 3 and card 10.
				string[] skillInfoArray = obj.GetUtfStringArray(skillType.ToString());
				// [0] -> level, [1] -> card, [2] -> cardRequired, [3] -> coinRequired, [4] -> damage, [5] -> coinCost, # [6] -> category
				info = new SkillInfo(skillType, skillInfoArray[0], skillInfoArray[1], skillInfoArray[2], skillInfoArray[3], skillInfoArray[4], skillInfoArray[5], skillInfoArray[6]);
				info.SetUnlocked();
			}
			else {
				info = new SkillInfo(skillType);
			}
			PlayerProfile.getInstance().GetSkillDict()[skillType] = info;
		}
		
		PlayerProfile.getInstance().GetPassiveDict().Clear();
		foreach (PassiveType passiveType in Enum.GetValues(typeof(PassiveType))) {
			if (passiveType == PassiveType.NONE) continue;
			PassiveSkillInfo info;
			// For passives, the key's presence alone unlocks the skill, and its string value
			// becomes the description.
			if (obj.ContainsKey(passiveType.ToString())) {
				info = new PassiveSkillInfo(passiveType);
				info.SetUnlocked();
				info.SetDescription(obj.GetUtfString(passiveType.ToString()));
			}
			else info = new PassiveSkillInfo(passiveType);
			PlayerProfile.getInstance().GetPassiveDict()[passiveType] = info;
		}
	}
	
	/// <summary>
	/// Reports the client's live connection state, the same check SendHeartbeatMessage uses.
	/// </summary>
	public bool IsConnected() {
		return server.IsConnected;
	}
}
