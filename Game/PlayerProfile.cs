using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The logged-in player's profile as the server sent it (Init, from SFX.OnLogin) and kept up to
/// date by the replies, plus what the client itself keeps in PlayerPrefs: name, skins, selected
/// skills, tutorial stage, vibrate, ads watched and previously used skills. Every change of coins,
/// gems, xp or level refreshes the TopBar of the scene, if it has one.
/// </summary>
public class PlayerProfile : MonoBehaviour {

	private const string PREF_NAME = "PLAYER_NAME";
	private const string PREF_SKIN = "SKIN_"; // + SkinType name; "index;Color"
	private const string PREF_SKIN_EFFECT = "SKIN_EFFECT";
	private const string PREF_OFFENSE = "SELECTED_OFFENSE";
	private const string PREF_DEFENSE = "SELECTED_DEFENSE";
	private const string PREF_PASSIVE = "SELECTED_PASSIVE";
	private const string PREF_TUTORIAL = "TUTORIAL_STAGE";
	private const string PREF_VIBRATE = "VIBRATE";
	private const string PREF_AD_HOUR = "AD_HOUR";
	private const string PREF_AD_COUNT = "AD_COUNT";
	private const string PREF_PREVIOUS_SKILLS = "PREVIOUS_SKILLS";

	private const int MAX_ADS_PER_HOUR = 3;
	private const int SKILLS_PER_BAR = 3;
	private const int PREVIOUS_SKILLS_KEPT = 50;

	private static PlayerProfile instance;

	private int userId;
	private int wins;
	private int winStreak;
	private int trophies;
	private int highestTrophies;
	private int coins;
	private int gems;
	private int xp;
	private int xpNext = 1;
	private int level; // 0 until the login has set the profile
	private int hp;
	private string chestKeys = "NONE;NONE;NONE;NONE";
	private string skinTypeUnlock = string.Empty;
	private string skinEffectUnlock = string.Empty;
	private ArenaType arenaType;
	private string lastDailyClaim = string.Empty;

	private Dictionary<SkillType, SkillInfo> skillDict = new Dictionary<SkillType, SkillInfo>();
	private Dictionary<PassiveType, PassiveSkillInfo> passiveDict = new Dictionary<PassiveType, PassiveSkillInfo>();

	public static PlayerProfile getInstance() {
		if (instance == null) {
			Object[] objs = FindObjectsOfType(typeof(PlayerProfile));
			if (objs.Length > 1) Debug.Log("More than one instance of PlayerProfile was created");
			instance = (PlayerProfile)objs[0];
		}
		return instance;
	}

	public void Init(int userId, int wins, int losses, int trophies, int highestTrophies, int coins, int gems, int xp, int xpNext, int level, int hp,
		string chestKeys, int maxSkillLevel, string skinTypeUnlock, string skinEffectUnlock, ArenaType arenaType, string lastDailyClaim) {
		this.userId = userId;
		this.wins = wins;
		this.trophies = trophies;
		this.highestTrophies = highestTrophies;
		this.coins = coins;
		this.gems = gems;
		this.xp = xp;
		this.xpNext = xpNext;
		this.level = level;
		this.hp = hp;
		this.chestKeys = chestKeys;
		this.skinTypeUnlock = skinTypeUnlock;
		this.skinEffectUnlock = skinEffectUnlock;
		this.arenaType = arenaType;
		this.lastDailyClaim = lastDailyClaim;
		Changed();
	}

	/// <summary>
	/// Shows the change on the TopBar (the bar does not watch the profile itself).
	/// </summary>
	private void Changed() {
		TopBar topBar = (TopBar)FindObjectOfType(typeof(TopBar));
		if (topBar != null) topBar.Refresh();
	}

	public int GetUserId() {
		return userId;
	}

	public int GetWins() {
		return wins;
	}

	public int GetWinStreak() {
		return winStreak;
	}

	public int GetTrophies() {
		return trophies;
	}

	public int GetHighestBattlePoint() {
		return highestTrophies;
	}

	public int GetCoins() {
		return coins;
	}

	public int GetGems() {
		return gems;
	}

	public int GetXP() {
		return xp;
	}

	public int GetXPNext() {
		return xpNext;
	}

	public int GetLevel() {
		return level;
	}

	public int GetHP() {
		return hp;
	}

	public ArenaType GetArena() {
		return arenaType;
	}

	public string GetLastDailyClaim() {
		return lastDailyClaim;
	}

	public string GetSkinTypeUnlock() {
		return skinTypeUnlock;
	}

	public string GetSkinEffectUnlock() {
		return skinEffectUnlock;
	}

	public string GetChestKeys() {
		return chestKeys;
	}

	public Dictionary<SkillType, SkillInfo> GetSkillDict() {
		return skillDict;
	}

	public Dictionary<PassiveType, PassiveSkillInfo> GetPassiveDict() {
		return passiveDict;
	}

	/// <summary>
	/// Arena levels count from 1 (BRONZE), the arena info list from 0.
	/// </summary>
	public int GetArenaLevel() {
		return (int)arenaType + 1;
	}

	public void IncrementCoins(int amount) {
		coins += amount;
		Changed();
	}

	public void DecrementCoins(int amount) {
		coins -= amount;
		Changed();
	}

	public void IncrementGems(int amount) {
		gems += amount;
		Changed();
	}

	public void DecrementGems(int amount) {
		gems -= amount;
		Changed();
	}

	public void IncrementXP(int amount) {
		xp += amount;
		Changed();
	}

	/// <summary>
	/// The new level's numbers replace xp and xpNext, and the bonus adds to hp.
	/// </summary>
	public void LevelUp(int newLevel, int newXp, int newXpNext, int hpBonus) {
		level = newLevel;
		xp = newXp;
		xpNext = newXpNext;
		hp += hpBonus;
		Changed();
	}

	/// <summary>
	/// A finished battle: the server's new trophy total, and the wins and win streak it
	/// changes.
	/// </summary>
	public void AddGameResult(GameResult result, int trophies) {
		if (result == GameResult.WIN) { wins++; winStreak++; }
		else winStreak = 0;
		this.trophies = trophies;
		if (trophies > highestTrophies) highestTrophies = trophies;
	}

	public void SetChestKeys(string chestKeys) {
		this.chestKeys = chestKeys;
	}

	public bool HasChestKey(ChestType chestType) {
		return System.Array.IndexOf(chestKeys.Split(';'), chestType.ToString()) >= 0;
	}

	public void SetSkinTypeUnlock(string skinTypeUnlock) {
		this.skinTypeUnlock = skinTypeUnlock;
	}

	public void SetSkinEffectUnlock(string skinEffectUnlock) {
		this.skinEffectUnlock = skinEffectUnlock;
	}

	public void SetLastDailyClaim(string lastDailyClaim) {
		this.lastDailyClaim = lastDailyClaim;
	}

	public string GetName() {
		return PlayerPrefs.GetString(PREF_NAME, "Player" + userId);
	}

	public void SetPlayerName(string name) {
		PlayerPrefs.SetString(PREF_NAME, name);
	}

	/// <summary>
	/// "index;Color", for example "1;BLUE": the part's model index and its DragonColor.
	/// </summary>
	public string GetSkin(SkinType skinType) {
		return PlayerPrefs.GetString(PREF_SKIN + skinType, "0;" + DragonColor.DEFAULT);
	}

	public void SetSkin(SkinType skinType, string skin) {
		PlayerPrefs.SetString(PREF_SKIN + skinType, skin);
	}

	/// <summary>
	/// -1 is no effect.
	/// </summary>
	public int GetSkinEffect() {
		return PlayerPrefs.GetInt(PREF_SKIN_EFFECT, -1);
	}

	public void SetSkinEffect(int index) {
		PlayerPrefs.SetInt(PREF_SKIN_EFFECT, index);
	}

	/// <summary>
	/// ';'-separated SkillType names; by default the first unlocked skills an offense can use.
	/// </summary>
	public string GetSelectedOffense() {
		return PlayerPrefs.GetString(PREF_OFFENSE, DefaultSkills(SkillCategory.OFFENSE));
	}

	public string GetSelectedDefense() {
		return PlayerPrefs.GetString(PREF_DEFENSE, DefaultSkills(SkillCategory.DEFENSE));
	}

	private string DefaultSkills(SkillCategory category) {
		List<string> skills = new List<string>();
		foreach (SkillInfo info in skillDict.Values) {
			if (info.IsUnlocked() && (info.category == category || info.category == SkillCategory.ANY) && skills.Count < SKILLS_PER_BAR) {
				skills.Add(info.type.ToString());
			}
		}
		return string.Join(";", skills);
	}

	/// <summary>
	/// By default the first unlocked passive, NONE when none is.
	/// </summary>
	public PassiveType GetSelectedPassive() {
		PassiveType passive = PassiveType.NONE;
		foreach (PassiveSkillInfo info in passiveDict.Values) {
			if (info.IsUnlocked()) { passive = info.type; break; }
		}
		return Util.ParseEnum<PassiveType>(PlayerPrefs.GetString(PREF_PASSIVE, passive.ToString()));
	}

	public int GetTutorialStage() {
		return PlayerPrefs.GetInt(PREF_TUTORIAL, 0);
	}

	public void IncrementTutorialStage() {
		PlayerPrefs.SetInt(PREF_TUTORIAL, GetTutorialStage() + 1);
	}

	public bool IsVibrateEnabled() {
		return PlayerPrefs.GetInt(PREF_VIBRATE, 1) == 1;
	}

	public void EnableVibrate(bool enable) {
		PlayerPrefs.SetInt(PREF_VIBRATE, enable ? 1 : 0);
	}

	/// <summary>
	/// Asked right before an ad plays, so a true answer counts that ad. The count starts again
	/// each clock hour.
	/// </summary>
	public bool CanWatchAd() {
		int hour = (int)(Util.GetCurrentTimestamp() / 3600);
		if (PlayerPrefs.GetInt(PREF_AD_HOUR, 0) != hour) {
			PlayerPrefs.SetInt(PREF_AD_HOUR, hour);
			PlayerPrefs.SetInt(PREF_AD_COUNT, 0);
		}
		int count = PlayerPrefs.GetInt(PREF_AD_COUNT, 0);
		if (count >= MAX_ADS_PER_HOUR) return false;
		PlayerPrefs.SetInt(PREF_AD_COUNT, count + 1);
		return true;
	}

	/// <summary>
	/// Remembers the skills used in battle, the latest PREVIOUS_SKILLS_KEPT of them.
	/// </summary>
	public void AddToPreviousSkill(SkillType skill) {
		List<string> skills = new List<string>(PlayerPrefs.GetString(PREF_PREVIOUS_SKILLS, string.Empty).Split(new char[] {';'}, System.StringSplitOptions.RemoveEmptyEntries));
		skills.Add(skill.ToString());
		if (skills.Count > PREVIOUS_SKILLS_KEPT) skills.RemoveAt(0);
		PlayerPrefs.SetString(PREF_PREVIOUS_SKILLS, string.Join(";", skills));
	}

	/// <summary>
	/// The skill used most among the previous ones, as shown text ("Power Fire"); "None" before the
	/// first battle.
	/// </summary>
	public string GetFavoriteSkill() {
		Dictionary<string, int> counts = new Dictionary<string, int>();
		string favorite = null;
		foreach (string skill in PlayerPrefs.GetString(PREF_PREVIOUS_SKILLS, string.Empty).Split(';')) {
			if (skill.Length == 0) continue;
			counts[skill] = counts.ContainsKey(skill) ? counts[skill] + 1 : 1;
			if (favorite == null || counts[skill] > counts[favorite]) favorite = skill;
		}
		return favorite == null ? "None" : Util.ToTitleCase(favorite.Replace('_', ' '));
	}
}
