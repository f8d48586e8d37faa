using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Holds the app-wide data the server sends at login (store prices, chest slot unlock, arena
/// info, daily reward and quests) and the level-up waiting to be shown. Its Start is the app's
/// start: it shows the connecting overlay with the loading bar and connects to the server; the
/// overlay stays until AssetBundleLoader has loaded the required assets after login.
/// </summary>
public class AppManager : MonoBehaviour
{
	public static Platform PLATFORM = Platform.OTHER;
	public static bool serverMaintenance = false;
	public const string APP_STORE_URL = "https://play.google.com/store/apps/details?id=com.example.dragongame";

	private static AppManager instance;

	private string chestUnlocked = string.Empty; // "slotIndex;endUnixSeconds" or empty
	private Dictionary<ChestType, int> chestCoinCosts = new Dictionary<ChestType, int>();
	private int[] coinPackages = new int[0];
	private int[] coinPackageCosts = new int[0];
	private int[] gemPackages = new int[0];
	private JSONNode arenaInfo; // one entry per arena level, from BRONZE
	private string dailyReward = string.Empty;
	private string questArray = string.Empty;
	private LevelUpInfo levelUpInfo;

	public static AppManager getInstance()
	{
		if (instance == null)
		{
			Object[] objs = FindObjectsOfType(typeof(AppManager));
			if (objs.Length > 1) Debug.Log("More than one instance of AppManager was created");
			instance = (AppManager)objs[0];
		}
		return instance;
	}

	void Start()
	{
		AppCanvas.getInstance().ShowConnecting(true);
		SFX.getInstance().ConnectToServer();
	}

	public string GetChestUnlocked()
	{
		return chestUnlocked;
	}

	public void SetChestUnlocked(string chestUnlocked)
	{
		this.chestUnlocked = chestUnlocked;
	}

	public int GetChestCoinCost(ChestType chestType)
	{
		return chestCoinCosts[chestType];
	}

	public void SetChestCoinCost(ChestType chestType, int cost)
	{
		chestCoinCosts[chestType] = cost;
	}

	public int[] GetCoinPackages()
	{
		return coinPackages;
	}

	public void SetCoinPackages(int[] coinPackages)
	{
		this.coinPackages = coinPackages;
	}

	public int[] GetCoinPackageCosts()
	{
		return coinPackageCosts;
	}

	public void SetCoinPackageCosts(int[] coinPackageCosts)
	{
		this.coinPackageCosts = coinPackageCosts;
	}

	public int[] GetGemPackages()
	{
		return gemPackages;
	}

	public void SetGemPackages(int[] gemPackages)
	{
		this.gemPackages = gemPackages;
	}

	/// <summary>
	/// The JSON array of arena info; entry [arenaLevel - 1] holds each chest type's rewards.
	/// </summary>
	public JSONNode GetArenaInfo()
	{
		return arenaInfo;
	}

	public void SetArenaInfo(string json)
	{
		arenaInfo = JSONNode.Parse(json);
	}

	public string GetDailyReward()
	{
		return dailyReward;
	}

	public void SetDailyReward(string dailyReward)
	{
		this.dailyReward = dailyReward;
	}

	public string GetQuestArray()
	{
		return questArray;
	}

	public void SetQuestArray(string questArray)
	{
		this.questArray = questArray;
	}

	// The quest list renews on the server; nothing here shows when.
	public void SetQuestWaitTime(int questWaitTime)
	{
	}

	public LevelUpInfo GetLevelUpInfo()
	{
		return levelUpInfo;
	}

	public void SetLevelUpInfo(LevelUpInfo levelUpInfo)
	{
		this.levelUpInfo = levelUpInfo;
	}

	public void OpenGooglePlayStorePage()
	{
		Application.OpenURL(APP_STORE_URL);
	}
}
