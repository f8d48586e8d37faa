/*
 * Declares five small enums whose members are numbered from zero in declaration order, so
 * reordering members changes their numbers.
 */
using UnityEngine.SceneManagement;

/// <summary>
/// NONE is 0, so a default ChestType is NONE.
/// </summary>
public enum ChestType
{
    NONE,
    FIRST,
    COMMON,
    SILVER,
    RARE,
    LEGENDARY
}
public enum LoginError {
	SERVER_MAINTENANCE,
	CLIENT_OUTDATED,
	CREATE_USER_FAILED,
}
public enum Platform {
    OTHER,
    IPHONE_4,
    IPHONE_5_6,
    IPHONE_X,
    IPAD,
}
public enum ActionType {
    OFFENSE,
    DEFENSE,
}
public enum RewardCardStatus {
    NONE,
    REVEALED,
    FOCUSED,
    DISMISSED,
    SUMMARY,
}
