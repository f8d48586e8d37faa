/// <summary>
/// Names five skin slots as int values 0 to 4, with HEAD first.
/// </summary>
public enum SkinType
{
    HEAD,
    BODY,
    NECK,
    TAIL,
    EFFECT
};
