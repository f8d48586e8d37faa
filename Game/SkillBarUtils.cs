/*
 * Declares enums for skill bars, skills, stats, match results and passives, each numbered from
 * zero in declaration order. SkillType, StatsType and PassiveType start with NONE, so their
 * default values are NONE. SkillBarType defaults to OFFENSE and GameResult to WIN.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SkillBarType
{
    OFFENSE,
    DEFENSE
};

/// <summary>
/// Values run from NONE at 0 to CURE at 25; adding a skill at the end keeps existing numbers, while
/// inserting one shifts every later number.
/// </summary>
public enum SkillType
{
    NONE,
    CHARGE,
    ATTACK,
    POWER_FIRE,
    FLY,
    HEAL,
    TAIL_STRIKE,
    POISON_ATTACK,
    SHIELD,
    FLY_FIRE,
    EMPOWER,
    FLY_STRIKE,
    COUNTER,
    WEAKEN,
    CRITICAL_ATTACK,
    CRIPPLE_ATTACK,
    PARALYZE,
    FIRE,
    TAIL_WHIP,
    POISON_COUNTER,
    ENERGY_DRAIN,
    QUICK_ATTACK,
    GROUND_BREAK,
    VAMPIRE_ATTACK,
    VAMPIRE_COUNTER,
    CURE
}

public enum StatsType
{
    NONE,
    ATTACK,
    ENERGY,
    HP
}

public enum GameResult {
    WIN,
    LOSE,
    DRAW
}

/// <summary>
/// Values run from NONE at 0 to PASSIVE_VAMPIRE_COUNTER at 22.
/// </summary>
public enum PassiveType {
    NONE,
    PASSIVE_HP,
    PASSIVE_ATTACK,
    PASSIVE_DAMAGE,
    PASSIVE_FLY,
    PASSIVE_ENERGY,
    PASSIVE_COUNTER,
    PASSIVE_HEAL,
    PASSIVE_ENERGY_PER_CHARGE,
    PASSIVE_SHIELD,
    PASSIVE_ARMOR,
    PASSIVE_CRITICAL,
    PASSIVE_DODGE,
    PASSIVE_POISON,
    PASSIVE_HP_REGEN,
    PASSIVE_PARALYZE,
    PASSIVE_POWER_FIRE,
    PASSIVE_LOW_HP_ARMOR,
    PASSIVE_TAIL_ATTACK,
    PASSIVE_QUICK_ATTACK,
    PASSIVE_GROUND_BREAK,
    PASSIVE_VAMPIRE_ATTACK,
    PASSIVE_VAMPIRE_COUNTER
}
