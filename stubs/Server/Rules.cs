// A plain stand-in for the game's server (not rebuilt): the tables its rules read, loaded from players.json
// shipped beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public class StartData { public int coins, gems, xp, level, trophies, cards; public string[] chestKeys; public string skinTypeUnlock, skinEffectUnlock; }
	public class LevelData { public int xpNext, hp; }
	public class SkillDef { public string group, category; public int damage, cost, unlockLevel; }
	public class PassiveDef { public string description; public int unlockLevel; }
	public class ChestDef { public int coins, gems, cards, waitTime; }
	public class RewardDef { public string rewardType; public int amount; }
	public class QuestDef { public string description, kind, rewardType; public int goal, amount; }

	public class Rules
	{
		public StartData start;
		public List<LevelData> levels;
		public int maxSkillLevel;
		public int[] upgradeCards, upgradeCoins, upgradeXp;
		public Dictionary<string, SkillDef> skills;      // SkillType name -> group (X_vs_Y class name), category, base numbers
		public Dictionary<string, PassiveDef> passives;  // PassiveType name -> description
		public int[] arenaTrophies;                      // trophies that reach each ArenaType, from BRONZE
		public List<Dictionary<string, ChestDef>> arenaInfo;
		public int chestSkills;                          // most skills a chest's cards are split among
		public Dictionary<string, int> chestPrices;      // gems for a chest bought in the store
		public int adSpeedUp;                            // seconds a watched ad takes off the unlocking chest
		public int[] coinPackages, coinPackageCosts, gemPackages;
		public int cardPrice, skinTypePrice, skinEffectPrice;
		public int[] lessonXp, lessonCoins;              // by stars 0..3
		public int dailyWait;
		public List<RewardDef> dailyReward;
		public int questCount, questWaitTime;
		public List<QuestDef> quests;

		public static Rules Data;
		public static Random Random = new Random();

		public static void Load()
		{
			string path = Path.Combine(AppContext.BaseDirectory, "players.json");
			Data = JsonSerializer.Deserialize<Rules>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true });
		}

		public static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>Index of the arena (ArenaType order from BRONZE) that a trophy count reaches.</summary>
		public static int Arena(int trophies)
		{
			int arena = 0;
			for (int i = 0; i < Data.arenaTrophies.Length; i++) if (trophies >= Data.arenaTrophies[i]) arena = i;
			return arena;
		}

		public static readonly string[] ArenaNames = { "BRONZE", "SILVER", "GOLD", "PRO", "LEGENDARY", "GOD" };

		public static ChestDef Chest(int trophies, string chestType)
		{
			ChestDef chest;
			return Data.arenaInfo[Arena(trophies)].TryGetValue(chestType, out chest) ? chest : null;
		}

		public static LevelData Level(int level)
		{
			return Data.levels[Math.Min(level, Data.levels.Count) - 1];
		}

		/// <summary>Damage of a skill at a level: +10% of its base per level above 1.</summary>
		public static int Damage(string skillType, int level)
		{
			return Data.skills[skillType].damage * (9 + level) / 10;
		}

		/// <summary>Compares dotted versions part by part as numbers ("1.10" > "1.9"); a missing part is 0.</summary>
		public static int CompareVersions(string a, string b)
		{
			string[] x = (a ?? string.Empty).Split('.');
			string[] y = (b ?? string.Empty).Split('.');
			for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
			{
				int p = 0, q = 0;
				if (i < x.Length) int.TryParse(x[i], out p);
				if (i < y.Length) int.TryParse(y[i], out q);
				if (p != q) return p < q ? -1 : 1;
			}
			return 0;
		}
	}
}
