// A plain stand-in for the game's server (not rebuilt): one player's state, kept in memory under the login name.
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public class SkillData
	{
		public string Type;      // SkillType name
		public string Group;     // the pairing class family: Melee, Powerup, LateSpell, RangeAttack, Counter, Fly, FlyFire, FlyStrike
		public string Category;  // SkillCategory name: ANY, OFFENSE, DEFENSE
		public int Level, Card, CardRequired, CostRequired, Damage, Cost;

		/// <summary>The 7 fields SFX.RefreshPlayerSkills reads: level, card, cardRequired, costRequired, damage, cost, category.</summary>
		public string[] ToArray()
		{
			return new string[] { Level.ToString(), Card.ToString(), CardRequired.ToString(), CostRequired.ToString(), Damage.ToString(), Cost.ToString(), Category };
		}

		/// <summary>Sets the numbers that follow from the level (upgrade price, damage).</summary>
		public void SetLevel(int level)
		{
			Rules r = Rules.Data;
			Level = level;
			int i = Math.Min(level, r.upgradeCards.Length) - 1;
			CardRequired = level < r.maxSkillLevel ? r.upgradeCards[i] : 0;
			CostRequired = level < r.maxSkillLevel ? r.upgradeCoins[i] : 0;
			Damage = Rules.Damage(Type, level);
		}
	}

	public class Quest
	{
		public QuestDef Def;
		public int Progress;

		public override string ToString()
		{
			return Def.description + "," + Progress + "," + Def.goal + "," + Def.rewardType + "," + Def.amount;
		}
	}

	public class PlayerData
	{
		public string Name;
		public int UserId;                                                    // kept across logins, as the client's default name uses it
		public int Coins, Gems, Xp, XpNext, Level, Hp, Trophies, HighestTrophies, Wins, Losses;
		public string[] ChestKeys;                                            // 4 slots of ChestType names, NONE for empty
		public Dictionary<string, SkillData> Skills = new Dictionary<string, SkillData>();  // unlocked skills by SkillType name
		public Dictionary<string, string> Passives = new Dictionary<string, string>();      // unlocked PassiveType name -> description
		public List<string> BattleHistory = new List<string>();              // newest first: "opponentName,RESULT,trophyChange"
		public string SkinTypeUnlock, SkinEffectUnlock;                       // "HEAD,1;TAIL,2" and "1;3"
		public int ChestUnlockSlot = -1;                                      // slot whose countdown runs, -1 for none
		public long ChestUnlockEnd;                                           // unix seconds when it is ready
		public string LastDailyClaim = string.Empty;                          // "" or "day;unixSeconds" of the last claim
		public List<Quest> Quests = new List<Quest>();
		public long QuestEnd;                                                 // unix seconds when the quest list renews
		public int QuestNext;                                                 // next quest of the pool to hand out

		public static PlayerData Create(string name)
		{
			StartData s = Rules.Data.start;
			PlayerData d = new PlayerData();
			d.Name = name;
			d.Coins = s.coins;
			d.Gems = s.gems;
			d.Xp = s.xp;
			d.Level = s.level;
			d.XpNext = Rules.Level(d.Level).xpNext;
			d.Hp = Rules.Level(d.Level).hp;
			d.Trophies = s.trophies;
			d.HighestTrophies = s.trophies;
			d.ChestKeys = (string[])s.chestKeys.Clone();
			d.SkinTypeUnlock = s.skinTypeUnlock;
			d.SkinEffectUnlock = s.skinEffectUnlock;
			d.UnlockForLevel();
			foreach (SkillData skill in d.Skills.Values) skill.Card = s.cards;
			return d;
		}

		/// <summary>Unlocks every skill and passive whose unlock level is reached.</summary>
		public void UnlockForLevel()
		{
			foreach (KeyValuePair<string, SkillDef> def in Rules.Data.skills)
			{
				if (def.Value.unlockLevel > Level || Skills.ContainsKey(def.Key)) continue;
				SkillData skill = new SkillData();
				skill.Type = def.Key;
				skill.Group = def.Value.group;
				skill.Category = def.Value.category;
				skill.Cost = def.Value.cost;
				skill.SetLevel(1);
				Skills[def.Key] = skill;
			}
			foreach (KeyValuePair<string, PassiveDef> def in Rules.Data.passives)
			{
				if (def.Value.unlockLevel <= Level) Passives[def.Key] = def.Value.description;
			}
		}

		public string ChestKeyString() { return string.Join(";", ChestKeys); }

		/// <summary>"" or "slotIndex;endUnixSeconds".</summary>
		public string ChestUnlocked()
		{
			return ChestUnlockSlot < 0 ? string.Empty : ChestUnlockSlot + ";" + ChestUnlockEnd;
		}

		/// <summary>Puts a key in the first empty slot; false when all 4 are taken.</summary>
		public bool AddChestKey(string chestType)
		{
			int slot = Array.IndexOf(ChestKeys, "NONE");
			if (slot < 0) return false;
			ChestKeys[slot] = chestType;
			return true;
		}

		/// <summary>Adds (or with a negative change removes) trophies, never below 0, and keeps the highest.</summary>
		public void AddTrophies(int change)
		{
			Trophies = Math.Max(0, Trophies + change);
			HighestTrophies = Math.Max(HighestTrophies, Trophies);
		}

		/// <summary>Records a finished battle first in the history (result: a GameResult name), keeping 20.</summary>
		public void AddBattle(string opponent, string result, int trophyChange)
		{
			BattleHistory.Insert(0, opponent + "," + result + "," + trophyChange);
			if (BattleHistory.Count > 20) BattleHistory.RemoveAt(20);
		}

		public string QuestString()
		{
			return string.Join(";", Quests.ConvertAll(q => q.ToString()));
		}

		/// <summary>Deals a new quest list when the current one has run out (and on the first login).</summary>
		public void RenewQuests()
		{
			if (Rules.Now() < QuestEnd && Quests.Count > 0) return;
			Quests.Clear();
			for (int i = 0; i < Rules.Data.questCount; i++) Quests.Add(NextQuest());
			QuestEnd = Rules.Now() + Rules.Data.questWaitTime;
		}

		public Quest NextQuest()
		{
			Quest q = new Quest();
			q.Def = Rules.Data.quests[QuestNext++ % Rules.Data.quests.Count];
			return q;
		}

		/// <summary>Every key SFX.OnLogin reads.</summary>
		public SFSObject LoginData()
		{
			Rules r = Rules.Data;
			SFSObject o = new SFSObject();
			o.PutInt("wins", Wins);
			o.PutInt("losses", Losses);
			o.PutInt("trophies", Trophies);
			o.PutInt("highestTrophies", HighestTrophies);
			o.PutInt("coins", Coins);
			o.PutInt("gems", Gems);
			o.PutInt("xp", Xp);
			o.PutInt("xpNext", XpNext);
			o.PutInt("level", Level);
			o.PutInt("hp", Hp);
			o.PutUtfString("chestKeys", ChestKeyString());
			o.PutInt("maxSkillLevel", r.maxSkillLevel);
			o.PutUtfString("skinTypeUnlock", SkinTypeUnlock);
			o.PutUtfString("skinEffectUnlock", SkinEffectUnlock);
			o.PutUtfString("arenaType", Rules.ArenaNames[Rules.Arena(Trophies)]);
			o.PutUtfString("lastDailyClaim", LastDailyClaim);
			o.PutIntArray("coinPackages", r.coinPackages);
			o.PutIntArray("coinPackageCosts", r.coinPackageCosts);
			o.PutIntArray("gemPackages", r.gemPackages);
			foreach (KeyValuePair<string, int> price in r.chestPrices) o.PutInt(price.Key, price.Value);
			o.PutUtfString("chestUnlocked", ChestUnlocked());
			PutSkills(o);
			o.PutUtfString("arenaInfo", System.Text.Json.JsonSerializer.Serialize(r.arenaInfo, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }));
			o.PutUtfString("dailyReward", string.Join(";", r.dailyReward.ConvertAll(d => d.rewardType + "," + d.amount)));
			o.PutUtfString("quest", QuestString());
			o.PutInt("questWaitTime", (int)Math.Max(0, QuestEnd - Rules.Now()));
			return o;
		}

		/// <summary>One utf string array per unlocked SkillType, one description per unlocked PassiveType.</summary>
		public void PutSkills(ISFSObject o)
		{
			foreach (SkillData skill in Skills.Values) o.PutUtfStringArray(skill.Type, skill.ToArray());
			foreach (KeyValuePair<string, string> passive in Passives) o.PutUtfString(passive.Key, passive.Value);
		}
	}
}
