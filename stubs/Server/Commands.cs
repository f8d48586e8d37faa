// A plain stand-in for the game's server (its zone extension, not rebuilt): every extension command SFX.cs sends,
// answered from the player's state and the request with the reply fields SFX reads.
//
// Formats this stand-in chose (the client's panels parse them):
//   chestUnlocked  "" or "slotIndex;endUnixSeconds"
//   dailyReward    7 days, ';'-separated "RewardType,amount" (day index 0..6)
//   lastDailyClaim "" (never) or "day;unixSeconds"; the next day is (day + 1) % 7, claimable dailyWait seconds later
//   quest          ';'-separated "description,progress,goal,RewardType,amount"; questWaitTime: seconds until the list renews
//   battleHistory  ';'-separated, newest first: "opponentName,RESULT,trophyChange" (RESULT: WIN, LOSE, DRAW), as
//                  SceneMainMenu.ShowBattleHistory reads it
//   skinTypeUnlock ';'-separated "SkinType,typeIndex"; skinEffectUnlock ';'-separated effect indexes
//   skillRewards   ';'-separated "SkillType,count" (always at least one entry)
// XP rewards (lessons, skill upgrades, daily/quest XP) arrive as onXpGain after the reward's own reply.
using System;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Commands
	{
		public static void Handle(Session s, string cmd, ISFSObject req)
		{
			PlayerData d = s.Data;
			switch (cmd)
			{
				case "heartbeat": s.Send("onHeartbeat", new SFSObject()); break;
				case "getBattleHistory":
					SFSObject history = new SFSObject();
					history.PutUtfString("battleHistory", string.Join(";", d.BattleHistory));
					s.Send("onBattleHistory", history);
					break;
				case "completeLesson": CompleteLesson(s, req.GetInt("stars")); break;
				case "upgradeSkill": UpgradeSkill(s, req.GetUtfString("skillType")); break;
				case "buySkinType": BuySkinType(s, req.GetUtfString("skinType"), req.GetInt("typeIndex")); break;
				case "buySkinEffect": BuySkinEffect(s, req.GetInt("index")); break;
				case "unlockChest": UnlockChest(s, req.GetInt("chestIndex")); break;
				case "openChest": OpenChest(s, req.GetInt("chestIndex"), req.GetUtfString("chestType"), req.GetBool("purchase")); break;
				case "watchedAd": WatchedAd(s); break;
				case "buyCard": BuyCard(s, req.GetUtfString("skillType"), req.GetInt("count")); break;
				case "buyCoin": BuyCoin(s, req.GetInt("packageId")); break;
				case "buyGem": BuyGem(s, req.GetUtfString("platform"), req.GetUtfString("packageId"), req.GetUtfString("receipt")); break;
				case "claimDailyReward": ClaimDailyReward(s, req.GetInt("day")); break;
				case "claimQuestReward": ClaimQuestReward(s, req.GetInt("questIndex")); break;
				case "quickJoin":
				case "friendMatch":
				case "action":
				case "speak":
					Battles.Handle(s, cmd, req);
					break;
				default: s.Error("UNKNOWN_COMMAND", "Unknown command " + cmd); break;
			}
		}

		/// <summary>Takes the price, or sends onOutOfCoins / onOutOfGems when the player has too few.</summary>
		private static bool Pay(Session s, int coins, int gems)
		{
			PlayerData d = s.Data;
			if (d.Coins < coins || d.Gems < gems)
			{
				s.Send(d.Coins < coins ? "onOutOfCoins" : "onOutOfGems", new SFSObject());
				return false;
			}
			d.Coins -= coins;
			d.Gems -= gems;
			return true;
		}

		private static void CompleteLesson(Session s, int stars)
		{
			stars = Math.Max(0, Math.Min(3, stars));
			int xp = Rules.Data.lessonXp[stars];
			int coins = Rules.Data.lessonCoins[stars];
			s.Data.Coins += coins;
			SFSObject o = new SFSObject();
			o.PutInt("xp", xp);
			o.PutInt("coins", coins);
			o.PutInt("stars", stars);
			s.Send("onLessonAward", o);
			GainXp(s, xp);
			QuestProgress(s, "LESSON");
		}

		/// <summary>Adds xp, levels up while it reaches xpNext, and sends onXpGain.</summary>
		public static void GainXp(Session s, int xp)
		{
			PlayerData d = s.Data;
			int oldLevel = d.Level, oldHp = d.Hp;
			d.Xp += xp;
			while (d.Level < Rules.Data.levels.Count && d.Xp >= d.XpNext)
			{
				d.Xp -= d.XpNext;
				d.Level++;
				d.XpNext = Rules.Level(d.Level).xpNext;
				d.Hp = Rules.Level(d.Level).hp;
			}
			SFSObject o = new SFSObject();
			o.PutInt("xp", xp);
			o.PutBool("leveledUp", d.Level > oldLevel);
			if (d.Level > oldLevel)
			{
				d.UnlockForLevel();
				o.PutInt("newLevel", d.Level);
				o.PutInt("newXp", d.Xp);
				o.PutInt("newXpNext", d.XpNext);
				o.PutInt("hpBonus", d.Hp - oldHp);
				d.PutSkills(o);
			}
			s.Send("onXpGain", o);
		}

		private static void UpgradeSkill(Session s, string skillType)
		{
			SkillData skill;
			if (!s.Data.Skills.TryGetValue(skillType ?? string.Empty, out skill)) { s.Error("SKILL_LOCKED", skillType + " is not unlocked"); return; }
			if (skill.Level >= Rules.Data.maxSkillLevel) { s.Error("SKILL_MAX_LEVEL", skillType + " is at its highest level"); return; }
			if (skill.Card < skill.CardRequired) { s.Error("NOT_ENOUGH_CARDS", skillType + " needs " + skill.CardRequired + " cards"); return; }
			int coins = skill.CostRequired;
			int xp = Rules.Data.upgradeXp[Math.Min(skill.Level, Rules.Data.upgradeXp.Length) - 1];
			if (!Pay(s, coins, 0)) return;
			skill.Card -= skill.CardRequired;
			skill.SetLevel(skill.Level + 1);
			SFSObject o = new SFSObject();
			o.PutUtfString("skillType", skillType);
			o.PutInt("coins", coins);
			o.PutInt("level", skill.Level);
			o.PutInt("card", skill.Card);
			o.PutInt("cardRequired", skill.CardRequired);
			o.PutInt("costRequired", skill.CostRequired);
			o.PutInt("damage", skill.Damage);
			s.Send("onSkillUpgrade", o);
			GainXp(s, xp);
			QuestProgress(s, "UPGRADE");
		}

		private static bool HasEntry(string list, string entry)
		{
			return Array.IndexOf(list.Split(';'), entry) >= 0;
		}

		private static string AddEntry(string list, string entry)
		{
			return list.Length == 0 ? entry : list + ";" + entry;
		}

		private static void BuySkinType(Session s, string skinType, int typeIndex)
		{
			string entry = skinType + "," + typeIndex;
			if (typeIndex <= 0 || HasEntry(s.Data.SkinTypeUnlock, entry)) { s.Error("SKIN_UNLOCKED", entry + " is already unlocked"); return; }
			int gems = Rules.Data.skinTypePrice;
			if (!Pay(s, 0, gems)) return;
			s.Data.SkinTypeUnlock = AddEntry(s.Data.SkinTypeUnlock, entry);
			SFSObject o = new SFSObject();
			o.PutUtfString("skinTypeUnlock", s.Data.SkinTypeUnlock);
			o.PutInt("gemsCost", gems);
			s.Send("onSkinTypeUnlock", o);
		}

		private static void BuySkinEffect(Session s, int index)
		{
			if (index <= 0 || HasEntry(s.Data.SkinEffectUnlock, index.ToString())) { s.Error("SKIN_UNLOCKED", "effect " + index + " is already unlocked"); return; }
			int gems = Rules.Data.skinEffectPrice;
			if (!Pay(s, 0, gems)) return;
			s.Data.SkinEffectUnlock = AddEntry(s.Data.SkinEffectUnlock, index.ToString());
			SFSObject o = new SFSObject();
			o.PutUtfString("skinEffectUnlock", s.Data.SkinEffectUnlock);
			o.PutInt("gemsCost", gems);
			s.Send("onSkinEffectUnlock", o);
		}

		private static bool HasKey(Session s, int slot)
		{
			if (slot >= 0 && slot < s.Data.ChestKeys.Length && s.Data.ChestKeys[slot] != "NONE") return true;
			s.Error("NO_CHEST", "No chest in slot " + slot);
			return false;
		}

		private static void UnlockChest(Session s, int slot)
		{
			PlayerData d = s.Data;
			if (!HasKey(s, slot)) return;
			if (d.ChestUnlockSlot >= 0) { s.Error("CHEST_UNLOCKING", "Another chest is already unlocking"); return; }
			d.ChestUnlockSlot = slot;
			d.ChestUnlockEnd = Rules.Now() + Rules.Chest(d.Trophies, d.ChestKeys[slot]).waitTime;
			SFSObject o = new SFSObject();
			o.PutUtfString("chestUnlocked", d.ChestUnlocked());
			s.Send("onUnlockChest", o);
		}

		private static void WatchedAd(Session s)
		{
			PlayerData d = s.Data;
			if (d.ChestUnlockSlot < 0) { s.Error("NO_CHEST", "No chest is unlocking"); return; }
			d.ChestUnlockEnd = Math.Max(Rules.Now(), d.ChestUnlockEnd - Rules.Data.adSpeedUp);
			SFSObject o = new SFSObject();
			o.PutUtfString("chestUnlocked", d.ChestUnlocked());
			s.Send("onWatchedAd", o);
		}

		/// <summary>
		/// A slot's chest (chestIndex >= 0) opens free once its countdown is over, and otherwise for one gem per
		/// started 15 minutes still to wait (the whole waitTime when it was not unlocking), as ChestInfoPanel
		/// prices it. A store chest (chestIndex &lt; 0, purchase) costs its chestPrices gems (the login's COMMON,
		/// SILVER, RARE, LEGENDARY). The client deducts gemsCost either way.
		/// </summary>
		private static void OpenChest(Session s, int slot, string chestType, bool purchase)
		{
			PlayerData d = s.Data;
			int gems;
			if (slot >= 0)
			{
				if (!HasKey(s, slot)) return;
				chestType = d.ChestKeys[slot];
				long wait = d.ChestUnlockSlot == slot ? d.ChestUnlockEnd - Rules.Now() : Rules.Chest(d.Trophies, chestType).waitTime;
				gems = wait > 0 ? (int)((wait + 899) / 900) : 0;
			}
			else if (purchase && chestType != null && Rules.Data.chestPrices.ContainsKey(chestType)) gems = Rules.Data.chestPrices[chestType];
			else { s.Error("NO_CHEST", chestType + " cannot be bought"); return; }
			if (!Pay(s, 0, gems)) return;

			ChestDef chest = Rules.Chest(d.Trophies, chestType);
			if (slot >= 0)
			{
				d.ChestKeys[slot] = "NONE";
				if (d.ChestUnlockSlot == slot) d.ChestUnlockSlot = -1;
			}
			d.Coins += chest.coins;
			d.Gems += chest.gems;
			SFSObject o = new SFSObject();
			o.PutInt("chestIndex", slot);
			o.PutUtfString("chestType", chestType);
			o.PutUtfString("chestKeys", d.ChestKeyString());
			o.PutInt("coins", chest.coins);
			o.PutInt("gems", chest.gems);
			o.PutUtfString("skillRewards", SplitCards(d, chest.cards));
			o.PutInt("gemsCost", gems);
			s.Send("onOpenChest", o);
			QuestProgress(s, "CHEST");
		}

		/// <summary>Splits cards among up to chestSkills unlocked skills drawn at random, each getting at least one.</summary>
		private static string SplitCards(PlayerData d, int cards)
		{
			List<string> pool = new List<string>(d.Skills.Keys);
			List<string> chosen = new List<string>();
			int count = Math.Max(1, Math.Min(Math.Min(Rules.Data.chestSkills, pool.Count), cards));
			while (chosen.Count < count)
			{
				int i = Rules.Random.Next(pool.Count);
				chosen.Add(pool[i]);
				pool.RemoveAt(i);
			}
			int[] shares = new int[count];
			for (int i = 0; i < Math.Max(cards, 1); i++) shares[i < count ? i : Rules.Random.Next(count)]++;
			List<string> parts = new List<string>();
			for (int i = 0; i < count; i++)
			{
				d.Skills[chosen[i]].Card += shares[i];
				parts.Add(chosen[i] + "," + shares[i]);
			}
			return string.Join(";", parts);
		}

		private static void BuyCard(Session s, string skillType, int count)
		{
			SkillData skill;
			if (count <= 0 || !s.Data.Skills.TryGetValue(skillType ?? string.Empty, out skill)) { s.Error("SKILL_LOCKED", "Cannot buy cards of " + skillType); return; }
			int coins = count * Rules.Data.cardPrice;
			if (!Pay(s, coins, 0)) return;
			skill.Card += count;
			SFSObject o = new SFSObject();
			o.PutUtfString("skillType", skillType);
			o.PutInt("count", count);
			o.PutInt("coinsCost", coins);
			s.Send("onBuyCard", o);
		}

		private static void BuyCoin(Session s, int packageId)
		{
			Rules r = Rules.Data;
			if (packageId < 0 || packageId >= r.coinPackages.Length) { s.Error("NO_PACKAGE", "No coin package " + packageId); return; }
			if (!Pay(s, 0, r.coinPackageCosts[packageId])) return;
			s.Data.Coins += r.coinPackages[packageId];
			SFSObject o = new SFSObject();
			o.PutInt("packageId", packageId);
			o.PutInt("coins", r.coinPackages[packageId]);
			o.PutInt("gems", r.coinPackageCosts[packageId]);
			s.Send("onBuyCoin", o);
		}

		/// <summary>packageId is "gems" + the package's amount, as BuyPanel names it ("gems80"). The receipt goes to
		/// the billing stand-in, which answers unpaid unless a test set Server.BillingPaid.</summary>
		private static void BuyGem(Session s, string platform, string packageId, string receipt)
		{
			int gems = Array.Find(Rules.Data.gemPackages, g => "gems" + g == packageId);
			if (gems <= 0) { s.Error("NO_PACKAGE", "No gem package " + packageId); return; }
			if (!Server.BillingPaid) { s.Error("BILLING", "Purchase not completed: the " + platform + " receipt was not paid"); return; }
			s.Data.Gems += gems;
			SFSObject o = new SFSObject();
			o.PutUtfString("packageId", packageId);
			o.PutInt("gems", gems);
			s.Send("onBuyGem", o);
		}

		/// <summary>Credits a reward and fills rewardType, rewardAmount (and skillType for cards) of the reply; XP
		/// follows as onXpGain once the reply is sent.</summary>
		private static void Reward(Session s, string rewardType, int amount, SFSObject o)
		{
			o.PutUtfString("rewardType", rewardType);
			o.PutInt("rewardAmount", amount);
			if (rewardType == "COINS") s.Data.Coins += amount;
			else if (rewardType == "GEMS") s.Data.Gems += amount;
			else if (rewardType == "CARDS")
			{
				List<string> skills = new List<string>(s.Data.Skills.Keys);
				string skill = skills[Rules.Random.Next(skills.Count)];
				s.Data.Skills[skill].Card += amount;
				o.PutUtfString("skillType", skill);
			}
		}

		private static void ClaimDailyReward(Session s, int day)
		{
			PlayerData d = s.Data;
			int next = 0;
			long time = 0;
			if (d.LastDailyClaim.Length > 0)
			{
				string[] last = d.LastDailyClaim.Split(';');
				next = (int.Parse(last[0]) + 1) % Rules.Data.dailyReward.Count;
				time = long.Parse(last[1]) + Rules.Data.dailyWait;
			}
			if (day != next || Rules.Now() < time) { s.Error("DAILY_REWARD", "Day " + day + " cannot be claimed now"); return; }
			d.LastDailyClaim = day + ";" + Rules.Now();
			RewardDef reward = Rules.Data.dailyReward[day];
			SFSObject o = new SFSObject();
			o.PutInt("day", day);
			o.PutUtfString("lastDailyClaim", d.LastDailyClaim);
			Reward(s, reward.rewardType, reward.amount, o);
			s.Send("onDailyReward", o);
			if (reward.rewardType == "XP") GainXp(s, reward.amount);
		}

		/// <summary>A finished quest pays its reward and is replaced by the pool's next quest.</summary>
		private static void ClaimQuestReward(Session s, int index)
		{
			PlayerData d = s.Data;
			if (index < 0 || index >= d.Quests.Count || d.Quests[index].Progress < d.Quests[index].Def.goal) { s.Error("QUEST_REWARD", "Quest " + index + " is not finished"); return; }
			QuestDef def = d.Quests[index].Def;
			d.Quests[index] = d.NextQuest();
			SFSObject o = new SFSObject();
			o.PutInt("questIndex", index);
			Reward(s, def.rewardType, def.amount, o);
			o.PutUtfString("quest", d.QuestString());
			s.Send("onQuestReward", o);
			if (def.rewardType == "XP") GainXp(s, def.amount);
		}

		/// <summary>Counts one step of every unfinished quest of this kind (LESSON, CHEST, UPGRADE, BATTLE, WIN) and
		/// sends onQuestUpdate when one moved. Battles call it with BATTLE and WIN.</summary>
		public static void QuestProgress(Session s, string kind)
		{
			bool changed = false;
			foreach (Quest q in s.Data.Quests)
			{
				if (q.Def.kind != kind || q.Progress >= q.Def.goal) continue;
				q.Progress++;
				changed = true;
			}
			if (!changed) return;
			SFSObject o = new SFSObject();
			o.PutUtfString("quest", s.Data.QuestString());
			s.Send("onQuestUpdate", o);
		}
	}
}
