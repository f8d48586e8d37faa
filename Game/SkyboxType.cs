/// <summary>
/// Names sky settings as int values 0 to 4, so a default SkyboxType is DEFAULT.
/// </summary>
public enum SkyboxType
{
    DEFAULT,
    DAY,
    NIGHT,
    SNOWY,
    RAINY
}
