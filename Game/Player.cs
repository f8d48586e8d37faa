/*
 * Holds one battle participant's profile (id, name, level, trophies, skins, passive, pattern
 * numbers) together with the mutable state a round updates: current energy, flags and the public
 * HP/energy counters. Skill data arrives as semicolon-separated strings. The valid-skill string is
 * checked by IsSkillValid. The offense and defense selections are split into arrays only when
 * their setters run, so those getters return null before then. Energy moved through gainEnergy
 * stays within 0 and energyFull, while the constructor and setCurrentEnergy store whatever they
 * are given.
 */
using UnityEngine;

public class Player {

    public static readonly int ENERGY_PER_CHARGE = 5;

    private int userId;
    private string name;
    private int hp;
    private int level;
    private int trophies;
    private int currentEnergy;
    private string skinNeck;
    private string skinHead;
    private string skinBody;
    private string skinTail;
    private int skinEffect;
    private string[] offenseSkills;
    private string[] defenseSkills;
    /// <summary>
    /// Semicolon-separated skill names, each compared whole against SkillType.ToString() by
    /// IsSkillValid.
    /// </summary>
    private string validSkills;
    private int energyFull;
    private PassiveInfo passive;
	private string passiveDescription;

    // per round booleans :)

	private bool critical;
	private bool dodge;

	public SkillType skill;

    // HP/Energy updates per round.

    public int hpLost;
    public int hpGain;
    public int energyGain;
    public int energySpent;
    public int energyLost;

    public int energy;

	private int offensivePattern;
	private int defensivePattern;

    private bool weaken;

    private bool evolved;

    public Player(int userId, string name, int hp, int energy, int level, int trophies, string skinNeck, string skinHead,
        string skinBody, string skinTail, int skinEffect, string validSkills, int energyFull, PassiveInfo passive, int offensivePattern, int defensivePattern) {
        this.userId = userId;
        this.name = name;
        this.hp = hp;
        // The energy argument sets currentEnergy, not the public energy field, and is not clamped
        // here.
        this.currentEnergy = energy;
        this.level = level;
        this.trophies = trophies;
        this.skinNeck = skinNeck;
        this.skinHead = skinHead;
        this.skinBody = skinBody;
        this.skinTail = skinTail;
        this.skinEffect = skinEffect;
        this.validSkills = validSkills;
        this.energyFull = energyFull;
        this.passive = passive;
        this.offensivePattern = offensivePattern;
        this.defensivePattern = defensivePattern;
    }
    public int getUserId() {
        return userId;
    }

    public string getName() {
        return name;
    }    

    public int getLevel() {
        return level;
    }

    public int getTrophies() {
        return trophies;
    }

    public int getHP() {
        return hp;
    }

    public int getCurrentEnergy() {
        return currentEnergy;
    }

    public int getEnergyFull() {
        return energyFull;
    }

    public void setCurrentEnergy(int energy) {
        this.currentEnergy = energy;
    }

    public void setWeaken(bool weaken) {
        this.weaken = weaken;
    }

    public bool isWeaken() {
        return weaken;
    }

    public void setEvolved(bool evolved) {
        this.evolved = evolved;
    }

    public bool isEvolved() {
        return evolved;
    }

    /// <summary>
    /// Adds a gain that may be negative, then clamps to the range 0 to energyFull. For example,
    /// with energyFull 10, 8 plus 5 gives 13 and is stored as 10, while 2 plus -5 gives -3 and is
    /// stored as 0.
    /// </summary>
    public void gainEnergy(int gain) {
        this.currentEnergy += gain;

        if (currentEnergy > energyFull) {
            currentEnergy = energyFull;
        } else if (currentEnergy < 0) {
            currentEnergy = 0;
        }
    }

    public bool isEnergyFull() {
        // True only on exact equality, which clamping in gainEnergy reaches on overshoot, but a
        // value above energyFull set through setCurrentEnergy reads as not full.
        return getCurrentEnergy() == energyFull;
    }

    public string getSkinNeck() {
        return skinNeck;
    }

    public string getSkinHead() {
        return skinHead;
    }

    public string getSkinBody() {
        return skinBody;
    }

    public string getSkinTail() {
        return skinTail;
    }

    public int getSkinEffect() {
        return skinEffect;
    }

    /// <summary>
    /// Null until SetOffenseSkills has been called; likewise for defenseSkills and
    /// SetDefenseSkills.
    /// </summary>
    public string[] getOffenseSkills() {
        return offenseSkills;
    }

    public string[] getDefenseSkills() {
        return defenseSkills;
    }

    public bool IsSkillValid(SkillType skill) {

        // Splits on every call, and a null validSkills throws here.
        string[] skills = validSkills.Split(';');

        foreach (string entry in skills) {
            // Exact, case-sensitive comparison, so surrounding spaces or different casing in an
            // entry make it fail.
            if (entry.Equals(skill.ToString()))
                return true;
        }
        return false;
    }

    public string getValidSkills() {
        return this.validSkills;
    }

    public void setValidSkills(string skills) {
        this.validSkills = skills;
    }

    public void setCritical(bool critical) {
        this.critical = critical;
    }

    public bool isCritical() {
        return critical;
    }

    public void setDodge(bool dodge) {
        this.dodge = dodge;
    }

    public bool isDodge() {
        return dodge;
    }

    public PassiveInfo GetPassive() {
        return passive;
    }

	public int GetOffensivePattern() {
		return offensivePattern;
	}

	public int GetDefensivePattern() {
		return defensivePattern;
	}

	public void SetOffenseSkills(string selectedOffense) {
		// Split keeps empty entries, so "a;;b" yields three elements, the middle one an empty
		// string.
		offenseSkills = selectedOffense.Split (';');
	}

	public void SetDefenseSkills(string selectedDefense) {
		defenseSkills = selectedDefense.Split (';');
	}
}
