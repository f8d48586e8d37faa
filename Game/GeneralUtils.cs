/*
 * Defines lesson kinds and skill categories numbered from zero, so a default LessonType is NONE
 * and a default SkillCategory is ANY.
 */
using UnityEngine;
using UnityEngine.UI;

public enum LessonType
{
    NONE,
    RUN,
    FLY_TAP_CIRCLE,
    FLY_TAP_BAR,
    FIRE,
    FLY_FIRE,
    FLY_GLIDE,
    ATTACK,
    FLY_IDLE_ATTACK,
    IDLE_ATTACK
}

public enum SkillCategory {
    ANY,
    OFFENSE,
    DEFENSE
}
