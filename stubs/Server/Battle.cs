// The battle part of the server stand-in (the game's zone extension, not rebuilt): quick join against a server
// bot, friend match by private code, the tutorial battle, the turns and their timer, and the plain rules of
// ../shared/PROTOCOL.md (Battle). Everything runs under Server.Lock, the turn timers included.
using System;
using System.Collections.Generic;
using System.Threading;
using Sfs2X.Entities.Data;

namespace GameServer
{
	public static class Battles
	{
		public static int TimePerTurn = 15;       // seconds a player has to choose (onStartGame's timePerTurn)
		public static int StartAllowance = 2;     // seconds the clients take to show the battle before the first turn
		public static int PlayAllowance = 8;      // seconds the clients take to play a turn before the next one's timer
		public const int GraceSeconds = 1;
		public const int EnergyPerCharge = 5;     // the client's Player.ENERGY_PER_CHARGE
		public const int EnergyFull = 20;
		public const int StartEnergy = 10;
		public const int TrophiesWin = 30;
		public const int TrophiesLose = 20;
		public const int MessageCount = 6;        // the client's DialogPanel.MESSAGES
		public const int SkillsPerBar = 3;

		private static readonly Dictionary<Session, Battle> bySession = new Dictionary<Session, Battle>();
		private static readonly Dictionary<string, KeyValuePair<Session, ISFSObject>> waiting = new Dictionary<string, KeyValuePair<Session, ISFSObject>>();
		private static int nextBotId;

		public static void Handle(Session s, string cmd, ISFSObject req)
		{
			Battle battle = Of(s);
			switch (cmd)
			{
				case "quickJoin":
					Leave(s);
					Battle.Begin(new Fighter(s, req), Bot(s, req.GetBool("tutorial")), req.GetBool("tutorial"));
					break;
				case "friendMatch":
					Leave(s);
					string code = req.GetUtfString("privateCode") ?? string.Empty;
					KeyValuePair<Session, ISFSObject> other;
					if (waiting.TryGetValue(code, out other) && other.Key.Connected && other.Key.Data != null)
					{
						waiting.Remove(code);
						Battle.Begin(new Fighter(other.Key, other.Value), new Fighter(s, req), false);
					}
					else
					{
						waiting[code] = new KeyValuePair<Session, ISFSObject>(s, req);
					}
					break;
				case "action":
					if (battle != null) battle.Act(s, req.GetUtfString("action"));
					break;
				case "speak":
					if (battle != null) battle.Speak(s, req.GetInt("messageIndex"));
					break;
			}
		}

		/// <summary>A disconnect, logout or new join: out of the friend queue, and out of its battle.</summary>
		public static void Leave(Session s)
		{
			foreach (string code in new List<string>(waiting.Keys))
			{
				if (waiting[code].Key == s) waiting.Remove(code);
			}
			Battle battle = Of(s);
			if (battle != null) battle.Leave(s);
		}

		/// <summary>The battle a session plays, or null.</summary>
		public static Battle Of(Session s)
		{
			Battle battle;
			return bySession.TryGetValue(s, out battle) ? battle : null;
		}

		internal static void Register(Battle battle, Fighter f, bool add)
		{
			if (f.Session == null) return;
			if (add) bySession[f.Session] = battle;
			else if (Of(f.Session) == battle) bySession.Remove(f.Session);
		}

		private static readonly string[] BotNames = { "Ember", "Fang", "Scorch", "Talon", "Cinder", "Blaze" };
		private static readonly string[] Colors = { "DEFAULT", "BLACK", "BLUE", "GREEN", "ORANGE", "RED", "PURPLE" };

		/// <summary>The server's bot, made to the player's measure: its level, hp and skills; the tutorial's, a quarter of the hp.</summary>
		private static Fighter Bot(Session s, bool tutorial)
		{
			Random r = Rules.Random;
			Fighter bot = new Fighter();
			bot.UserId = int.MaxValue - (nextBotId++ % 1000000);
			bot.Name = BotNames[r.Next(BotNames.Length)];
			bot.Hp = bot.HpFull = tutorial ? s.Data.Hp / 4 : s.Data.Hp;
			bot.Level = s.Data.Level;
			bot.Trophies = Math.Max(0, s.Data.Trophies + r.Next(-30, 31));
			bot.Skins = new string[] { r.Next(3) + ";" + Colors[r.Next(Colors.Length)], r.Next(3) + ";" + Colors[r.Next(Colors.Length)],
				"0;" + Colors[r.Next(Colors.Length)], r.Next(2) + ";" + Colors[r.Next(Colors.Length)] };
			bot.Skills = s.Data.Skills;
			bot.Offense = Fighter.Pick(bot.Skills, "OFFENSE", null, true);
			bot.Defense = Fighter.Pick(bot.Skills, "DEFENSE", null, true);
			List<string> passives = new List<string>(s.Data.Passives.Keys);
			if (passives.Count > 0)
			{
				bot.Passive = passives[r.Next(passives.Count)];
				bot.PassiveDescription = s.Data.Passives[bot.Passive];
			}
			bot.OffensivePattern = 30 + r.Next(61);
			bot.DefensivePattern = 30 + r.Next(61);
			return bot;
		}
	}

	/// <summary>One side of a battle: a logged-in player (Session set) or the bot.</summary>
	public class Fighter
	{
		public Session Session;
		public int UserId;
		public string Name;
		public int Hp, HpFull, Energy = Battles.StartEnergy, Level, Trophies;
		public string[] Skins = new string[4];    // neck, head, body, tail: "index;Color"
		public int SkinEffect = -1;
		public string Passive = "NONE", PassiveDescription = string.Empty;
		public int OffensivePattern = 50, DefensivePattern = 50;
		public Dictionary<string, SkillData> Skills;
		public List<string> Offense, Defense;     // SkillType names
		public string Choice;                      // this turn's skill, null until chosen
		public int HpLost, HpGain, EnergySpent, EnergyGain, EnergyLost;

		// How often each player used a skill rather than charging: offense used/turns, defense used/turns.
		private static readonly Dictionary<PlayerData, int[]> patterns = new Dictionary<PlayerData, int[]>();

		public Fighter() { }

		/// <summary>A player from its state and its quickJoin/friendMatch request.</summary>
		public Fighter(Session s, ISFSObject req)
		{
			PlayerData d = s.Data;
			Session = s;
			UserId = s.UserId;
			Name = Clean(req.GetUtfString("playerName") ?? d.Name);
			Hp = HpFull = d.Hp;
			Level = d.Level;
			Trophies = d.Trophies;
			Skins = new string[] { req.GetUtfString("skinNeck"), req.GetUtfString("skinHead"), req.GetUtfString("skinBody"), req.GetUtfString("skinTail") };
			for (int i = 0; i < Skins.Length; i++) Skins[i] = Clean(Skins[i] ?? "0;DEFAULT");
			SkinEffect = req.ContainsKey("skinEffect") ? req.GetInt("skinEffect") : -1;
			string passive = req.GetUtfString("passive");
			if (passive != null && d.Passives.ContainsKey(passive))
			{
				Passive = passive;
				PassiveDescription = Clean(d.Passives[passive]);
			}
			Skills = d.Skills;
			Offense = Pick(Skills, "OFFENSE", req.GetUtfString("offenseSkills"), false);
			Defense = Pick(Skills, "DEFENSE", req.GetUtfString("defenseSkills"), false);
			int[] p;
			if (patterns.TryGetValue(d, out p))
			{
				if (p[1] > 0) OffensivePattern = p[0] * 100 / p[1];
				if (p[3] > 0) DefensivePattern = p[2] * 100 / p[3];
			}
		}

		/// <summary>'|' separates a record's fields, ',' and ';' its lists.</summary>
		private static string Clean(string text)
		{
			return text.Replace('|', ' ');
		}

		/// <summary>
		/// The selected skills of a bar that the player has unlocked; with none (or for the bot), up to
		/// SkillsPerBar unlocked skills the bar can use (its category or ANY), at random for the bot.
		/// </summary>
		public static List<string> Pick(Dictionary<string, SkillData> skills, string category, string selected, bool random)
		{
			List<string> picked = new List<string>();
			foreach (string skill in (selected ?? string.Empty).Split(';'))
			{
				if (skills.ContainsKey(skill) && !picked.Contains(skill) && picked.Count < Battles.SkillsPerBar) picked.Add(skill);
			}
			if (picked.Count > 0) return picked;
			List<string> usable = new List<string>();
			foreach (SkillData skill in skills.Values)
			{
				if (skill.Category == category || skill.Category == "ANY") usable.Add(skill.Type);
			}
			while (usable.Count > 0 && picked.Count < Battles.SkillsPerBar)
			{
				int i = random ? Rules.Random.Next(usable.Count) : 0;
				picked.Add(usable[i]);
				usable.RemoveAt(i);
			}
			return picked;
		}

		/// <summary>The skill's data; for CHARGE and NONE, which no player unlocks, none: no damage, no cost, no group.</summary>
		public SkillData Skill(string type)
		{
			SkillData skill;
			return type != null && Skills.TryGetValue(type, out skill) ? skill : new SkillData();
		}

		/// <summary>The pairing group the skill plays as: CHARGE powers up, NONE has none.</summary>
		public string Group(string type)
		{
			return type == "CHARGE" ? "Powerup" : Skill(type).Group;
		}

		/// <summary>The bar's skills it can pay for, and CHARGE, always allowed.</summary>
		public List<string> Valid(bool offense)
		{
			List<string> valid = new List<string>();
			foreach (string skill in offense ? Offense : Defense)
			{
				if (Skill(skill).Cost <= Energy) valid.Add(skill);
			}
			valid.Add("CHARGE");
			return valid;
		}

		/// <summary>"SKILLTYPE,level,damage,cost" of each skill of a bar, ';'-separated.</summary>
		public string SkillString(List<string> bar)
		{
			List<string> parts = new List<string>();
			foreach (string type in bar)
			{
				SkillData skill = Skill(type);
				parts.Add(type + "," + skill.Level + "," + skill.Damage + "," + skill.Cost);
			}
			return string.Join(";", parts);
		}

		/// <summary>Counts a turn of the player's way of playing (PlayChart).</summary>
		public void CountPattern(bool offense)
		{
			if (Session == null) return;
			int[] p;
			if (!patterns.TryGetValue(Session.Data, out p)) patterns[Session.Data] = p = new int[4];
			int i = offense ? 0 : 2;
			if (Choice != "CHARGE" && Choice != "NONE") p[i]++;
			p[i + 1]++;
		}
	}

	/// <summary>One battle between two fighters; a is always a player, b a player or the bot.</summary>
	public class Battle
	{
		/// <summary>The pairing groups in the order the client's X_vs_Y class names use (the earlier one first).</summary>
		private static readonly string[] Groups = { "Melee", "Powerup", "LateSpell", "RangeAttack", "Counter", "Fly", "FlyFire", "FlyStrike" };

		/// <summary>
		/// Where the client's pairing class plays PerformGotHit: "1" on its p1 (the earlier group's side), "2" on its
		/// p2, each with the other side's skill. Besides: Melee_vs_Counter hits p2 too when p1's QUICK_ATTACK meets a
		/// counter (COUNTER, POISON_COUNTER, VAMPIRE_COUNTER), and RangeAttack_vs_FlyFire and RangeAttack_vs_FlyStrike
		/// hit p2 with p1's POWER_FIRE.
		/// </summary>
		private static readonly Dictionary<string, string> Hits = new Dictionary<string, string> {
			{ "Melee_vs_Counter", "1" }, { "Melee_vs_Fly", "1" }, { "Melee_vs_FlyFire", "" }, { "Melee_vs_LateSpell", "2" },
			{ "Melee_vs_Powerup", "2" }, { "Melee_vs_RangeAttack", "1" },
			{ "Powerup_vs_Fly", "" }, { "Powerup_vs_FlyFire", "1" }, { "Powerup_vs_FlyStrike", "" }, { "Powerup_vs_LateSpell", "" },
			{ "Powerup_vs_Powerup", "" }, { "Powerup_vs_RangeAttack", "1" },
			{ "LateSpell_vs_Fly", "" }, { "LateSpell_vs_FlyFire", "1" }, { "LateSpell_vs_FlyStrike", "" },
			{ "LateSpell_vs_LateSpell", "" }, { "LateSpell_vs_RangeAttack", "1" },
			{ "RangeAttack_vs_Counter", "2" }, { "RangeAttack_vs_FlyFire", "1" }, { "RangeAttack_vs_FlyStrike", "" },
			{ "FlyFire_vs_FlyFire", "12" },
		};

		public readonly Fighter A, B;
		public readonly bool Tutorial;
		public Fighter Offense;
		public int Turn = 1;
		public bool Over;
		public string TargetSkill = string.Empty;   // tutorial: the skill asked of the player this turn
		private Timer timer;

		private Battle(Fighter a, Fighter b, bool tutorial)
		{
			A = a;
			B = b;
			Tutorial = tutorial;
		}

		public static Battle Begin(Fighter a, Fighter b, bool tutorial)
		{
			Battle battle = new Battle(a, b, tutorial);
			battle.Offense = tutorial || Rules.Random.Next(2) == 0 ? a : b;
			Battles.Register(battle, a, true);
			Battles.Register(battle, b, true);
			battle.SetTarget();
			Server.Log("battle " + a.Name + " vs " + b.Name + (tutorial ? " (tutorial)" : string.Empty));
			foreach (Fighter f in battle.Players())
			{
				SFSObject o = new SFSObject();
				o.PutBool("tutorial", tutorial);
				o.PutInt("timePerTurn", Battles.TimePerTurn);
				o.PutInt("offenseUserId", battle.Offense.UserId);
				o.PutUtfString("targetSkill", battle.TargetSkill);
				o.PutUtfStringArray("players", new string[] { battle.StartRecord(f), battle.StartRecord(battle.Other(f)) });
				f.Session.Send("onStartGame", o);
			}
			battle.BeginTurn(Battles.StartAllowance);
			return battle;
		}

		private Fighter Other(Fighter f)
		{
			return f == A ? B : A;
		}

		private Fighter Of(Session s)
		{
			return A.Session == s ? A : B;
		}

		/// <summary>The fighters with a client.</summary>
		private List<Fighter> Players()
		{
			List<Fighter> players = new List<Fighter> { A };
			if (B.Session != null) players.Add(B);
			return players;
		}

		/// <summary>What the fighter may choose this turn: in the tutorial, the player only the target skill, the bot only CHARGE.</summary>
		public List<string> Valid(Fighter f)
		{
			if (Tutorial) return new List<string> { f.Session != null ? TargetSkill : "CHARGE" };
			return f.Valid(f == Offense);
		}

		/// <summary>
		/// The tutorial asks, on offence, for the first offense skill the player can pay for that attacks (not a power-up
		/// or spell), else for CHARGE; on defence for CHARGE, which keeps the energy for the attacks.
		/// </summary>
		private void SetTarget()
		{
			if (Tutorial) TargetSkill = A == Offense ? A.Valid(true).Find(x => A.Group(x) != "Powerup" && A.Group(x) != "LateSpell") ?? "CHARGE" : "CHARGE";
		}

		/// <summary>The turn starts: the bot chooses at once, and the timer runs for the players.</summary>
		private void BeginTurn(int allowance)
		{
			A.Choice = B.Choice = null;
			if (B.Session == null)
			{
				List<string> valid = Valid(B);
				Choose(B, valid[Rules.Random.Next(valid.Count)]);
			}
			int turn = Turn;
			if (timer != null) timer.Dispose();
			timer = new Timer(_ => { lock (Server.Lock) TimeUp(turn); }, null, (allowance + Battles.TimePerTurn + Battles.GraceSeconds) * 1000, Timeout.Infinite);
		}

		/// <summary>Whoever has not chosen when the time is up plays NONE.</summary>
		private void TimeUp(int turn)
		{
			if (Over || turn != Turn) return;
			A.Choice = A.Choice ?? "NONE";
			B.Choice = B.Choice ?? "NONE";
			Play();
		}

		public void Act(Session s, string skill)
		{
			Fighter f = Of(s);
			if (Over || f.Choice != null) return;
			if (!Valid(f).Contains(skill))
			{
				s.Error("INVALID_ACTION", skill + " cannot be used this turn");
				return;
			}
			Choose(f, skill);
		}

		private void Choose(Fighter f, string skill)
		{
			f.Choice = skill;
			SFSObject o = new SFSObject();
			o.PutInt("userId", f.UserId);
			foreach (Fighter p in Players()) p.Session.Send("onPlayerAction", o);
			if (A.Choice != null && B.Choice != null) Play();
		}

		public void Speak(Session s, int messageIndex)
		{
			Session other = Other(Of(s)).Session;
			SFSObject o = new SFSObject();
			o.PutInt("messageIndex", other != null ? messageIndex : Rules.Random.Next(Battles.MessageCount));
			(other ?? s).Send("onMessage", o);
		}

		/// <summary>The player's client has gone: the battle ends with no result, and the other player is told.</summary>
		public void Leave(Session s)
		{
			Fighter other = Other(Of(s));
			End();
			if (other.Session != null)
			{
				SFSObject o = new SFSObject();
				o.PutInt("userId", Of(s).UserId);
				other.Session.Send("onPlayerLeave", o);
			}
		}

		private void End()
		{
			Over = true;
			if (timer != null) timer.Dispose();
			Battles.Register(this, A, false);
			Battles.Register(this, B, false);
		}

		/// <summary>Both have chosen: the round's rules, then onAction, then the next turn or the end.</summary>
		private void Play()
		{
			Fighter offense = Offense, defense = Other(Offense);
			offense.CountPattern(true);
			defense.CountPattern(false);
			Resolve(offense, defense);

			bool over = A.Hp == 0 || B.Hp == 0;
			int winner = A.Hp == 0 && B.Hp == 0 ? -1 : (A.Hp == 0 ? B.UserId : A.UserId);
			Turn++;
			Offense = defense;
			SetTarget();
			if (over)
			{
				End();
				Reward(winner);
			}

			foreach (Fighter f in Players())
			{
				SFSObject o = new SFSObject();
				o.PutInt("turn", Turn);
				o.PutInt("offenseUserId", Offense.UserId);
				o.PutUtfString("targetSkill", TargetSkill);
				o.PutBool("gameOver", over);
				if (over)
				{
					o.PutInt("winnerUserId", winner);
					o.PutInt("trophies", f.Session.Data.Trophies);
					o.PutUtfString("chestKeys", f.Session.Data.ChestKeyString());
				}
				o.PutUtfStringArray("players", new string[] { ActionRecord(f), ActionRecord(Other(f)) });
				f.Session.Send("onAction", o);
			}
			if (over)
			{
				foreach (Fighter f in Players())
				{
					Commands.QuestProgress(f.Session, "BATTLE");
					if (f.UserId == winner) Commands.QuestProgress(f.Session, "WIN");
				}
			}
			else
			{
				BeginTurn(Battles.PlayAllowance);
			}
		}

		/// <summary>
		/// The plain rules: costs are spent, CHARGE gains energy up to full, HEAL gains hp (at most to full), the hits
		/// of the pairing take hp (a VAMPIRE skill that hits gains as much), ENERGY_DRAIN drains the other's energy.
		/// </summary>
		private static void Resolve(Fighter offense, Fighter defense)
		{
			Fighter[] both = { offense, defense };
			foreach (Fighter f in both)
			{
				f.HpLost = f.HpGain = f.EnergyGain = f.EnergyLost = 0;
				f.EnergySpent = Math.Min(f.Skill(f.Choice).Cost, f.Energy);
				f.Energy -= f.EnergySpent;
				if (f.Choice == "CHARGE") f.EnergyGain = Math.Min(Battles.EnergyPerCharge, Battles.EnergyFull - f.Energy);
				f.Energy += f.EnergyGain;
				if (f.Choice == "HEAL") f.HpGain = Math.Min(f.Skill("HEAL").Damage, f.HpFull - f.Hp);
			}
			foreach (Fighter victim in Victims(offense, defense))
			{
				Fighter hitter = victim == offense ? defense : offense;
				int damage = hitter.Skill(hitter.Choice).Damage;
				victim.HpLost += damage;
				if (hitter.Choice.StartsWith("VAMPIRE")) hitter.HpGain += Math.Max(0, Math.Min(damage, hitter.HpFull - hitter.Hp - hitter.HpGain));
			}
			foreach (Fighter f in both)
			{
				Fighter other = f == offense ? defense : offense;
				if (f.Choice == "ENERGY_DRAIN") other.EnergyLost = Math.Min(f.Skill("ENERGY_DRAIN").Damage, other.Energy);
			}
			foreach (Fighter f in both)
			{
				f.Energy -= f.EnergyLost;
				f.Hp = Math.Max(0, Math.Min(f.HpFull, f.Hp + f.HpGain - f.HpLost));
			}
		}

		/// <summary>
		/// Who is hit this round (once each): as the pairing class of the two skills plays it; with no class, the
		/// defender, by an offense skill that attacks (not a power-up or spell), unless the defender flies.
		/// </summary>
		private static List<Fighter> Victims(Fighter offense, Fighter defense)
		{
			List<Fighter> victims = new List<Fighter>();
			int g1 = Array.IndexOf(Groups, offense.Group(offense.Choice));
			int g2 = Array.IndexOf(Groups, defense.Group(defense.Choice));
			string pair = g1 >= 0 && g2 >= 0 ? Groups[Math.Min(g1, g2)] + "_vs_" + Groups[Math.Max(g1, g2)] : string.Empty;
			string hits;
			if (Hits.TryGetValue(pair, out hits))
			{
				Fighter p1 = g1 <= g2 ? offense : defense, p2 = p1 == offense ? defense : offense;
				bool counter = p2.Choice == "COUNTER" || p2.Choice == "POISON_COUNTER" || p2.Choice == "VAMPIRE_COUNTER";
				if (hits.Contains("1")) victims.Add(p1);
				if (hits.Contains("2") || (pair == "Melee_vs_Counter" && p1.Choice == "QUICK_ATTACK" && counter)
					|| ((pair == "RangeAttack_vs_FlyFire" || pair == "RangeAttack_vs_FlyStrike") && p1.Choice == "POWER_FIRE"))
				{
					victims.Add(p2);
				}
			}
			else if (g1 >= 0)
			{
				string attack = Groups[g1], dodge = g2 >= 0 ? Groups[g2] : string.Empty;
				if (attack != "Powerup" && attack != "LateSpell" && !dodge.StartsWith("Fly")) victims.Add(defense);
			}
			return victims;
		}

		/// <summary>Game over: the winner gains trophies and a chest key (if a slot is empty), the loser loses trophies;
		/// both get the battle in their history. A tutorial battle changes nothing.</summary>
		private void Reward(int winner)
		{
			Server.Log("battle over " + A.Name + " vs " + B.Name + ", winner " + winner);
			if (Tutorial) return;
			foreach (Fighter f in Players())
			{
				PlayerData d = f.Session.Data;
				int before = d.Trophies;
				string result = winner == -1 ? "DRAW" : (winner == f.UserId ? "WIN" : "LOSE");
				if (result == "WIN")
				{
					d.Wins++;
					d.AddTrophies(Battles.TrophiesWin);
					d.AddChestKey(ChestKey());
				}
				else if (result == "LOSE")
				{
					d.Losses++;
					d.AddTrophies(-Battles.TrophiesLose);
				}
				d.AddBattle(Other(f).Name, result, d.Trophies - before);
			}
		}

		/// <summary>COMMON 60 %, SILVER 28 %, RARE 10 %, LEGENDARY 2 %.</summary>
		private static string ChestKey()
		{
			int r = Rules.Random.Next(100);
			return r < 60 ? "COMMON" : (r < 88 ? "SILVER" : (r < 98 ? "RARE" : "LEGENDARY"));
		}

		/// <summary>onStartGame's record (see PROTOCOL.md).</summary>
		private string StartRecord(Fighter f)
		{
			return string.Join("|", new string[] { f.UserId.ToString(), f.Name, f.Hp.ToString(), f.Energy.ToString(), f.Level.ToString(),
				f.Trophies.ToString(), f.Skins[0], f.Skins[1], f.Skins[2], f.Skins[3], f.SkinEffect.ToString(), string.Join(";", Valid(f)),
				Battles.EnergyFull.ToString(), f.Passive, f.PassiveDescription, f.OffensivePattern.ToString(), f.DefensivePattern.ToString(),
				f.SkillString(f.Offense), f.SkillString(f.Defense) });
		}

		/// <summary>onAction's record (see PROTOCOL.md), with the next turn's valid skills.</summary>
		private string ActionRecord(Fighter f)
		{
			return string.Join("|", new string[] { f.UserId.ToString(), f.Choice, f.HpLost.ToString(), f.HpGain.ToString(),
				f.EnergySpent.ToString(), f.EnergyGain.ToString(), f.EnergyLost.ToString(), f.Hp.ToString(), f.Energy.ToString(),
				string.Join(";", Valid(f)), f.SkillString(f.Offense), f.SkillString(f.Defense), "false", "false", "false", "false" });
		}
	}
}
