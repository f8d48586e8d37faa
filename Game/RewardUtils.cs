/// <summary>
/// Defines reward sources and reward kinds numbered from zero; a default RewardType is NONE.
/// </summary>
public enum RewardComponent
{
    DAILY_REWARD,
    QUEST_REWARD
}

public enum RewardType
{
    NONE,
    XP,
    COINS,
    GEMS,
    CARDS
}
