/// <summary>
/// Declares dragon colors and movement states; DEFAULT and IDLE are each 0, so they are the default
/// values.
/// </summary>
public enum DragonColor
{
    DEFAULT,
    BLACK,
    WHITE,
    GREY,
    BLUE,
    GREEN,
    ORANGE,
    RED,
    PINK,
    YELLOW,
    PURPLE
}

public enum DragonAction
{
    IDLE,
    WALKING,
    RUNNING,
    FLYING,
    FLYING_FAST
};
