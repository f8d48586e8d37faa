/// <summary>
/// Names six arenas as int values 0 to 5, so a default ArenaType is BRONZE.
/// </summary>
public enum ArenaType {
    BRONZE,
    SILVER,
    GOLD,
    PRO,
    LEGENDARY,
    GOD
}
