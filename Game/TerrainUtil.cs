/// <summary>
/// Defines terrain and area kinds numbered from zero, so the defaults are MUD and GREEN.
/// </summary>
public enum TerrainType
{
    MUD,
    SNOW_GRASS,
    WINTER,
    STONE_TILE,
    GRASS
};

public enum AreaType {
    GREEN,
    BLUE,
    RED,
}
