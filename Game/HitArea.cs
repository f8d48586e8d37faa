using UnityEngine;

/// <summary>
/// The zones of a timing bar or circle: the green zone inside the blue one, red everywhere else. It
/// grades where the arrow stopped by the arrow's position against each zone's rectangle, edges
/// included.
/// </summary>
public class HitArea : MonoBehaviour
{
    public RectTransform areaGreen;
    public RectTransform areaBlue;

    public AreaType checkAreaType(RectTransform arrow)
    {
        if (IsInside(areaGreen, arrow.position))
        {
            return AreaType.GREEN;
        }
        else if (IsInside(areaBlue, arrow.position))
        {
            return AreaType.BLUE;
        }
        return AreaType.RED;
    }

    /// <summary>
    /// The zone's rect is around its pivot, so the point is taken relative to the zone's position.
    /// </summary>
    private bool IsInside(RectTransform area, Vector3 position)
    {
        Vector3 local = position - area.position;
        Rect rect = area.rect;
        return local.x >= rect.xMin && local.x <= rect.xMax && local.y >= rect.yMin && local.y <= rect.yMax;
    }
}
