/*
 * Left/right tap drill. Each round randomly marks one side as the target, tinting it faint green
 * and the other side faint red. A tap on the target picks a new target and reports success. A tap
 * on the other side reports failure and keeps the same target. Every tap spawns a green or red
 * feedback text at the tapped side through the LessonManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TapPanel : MonoBehaviour
{
    public delegate void OnHitEvent(bool success);
    public event OnHitEvent OnHit;

    public static int SUCCESS = 25;
    public static int FAIL = 25;

    public LessonManager lessonManager;
    public Image imageLeft;
    public Image imageRight;

    /// <summary>
    /// True when the left side is the current target. It is set only by Next.
    /// </summary>
    private bool left;

    /// <summary>
    /// Green and red at 10% alpha, so the two sides are only lightly tinted.
    /// </summary>
    private Color colorActive = new Color(Color.green.r, Color.green.g, Color.green.b, 0.1f);
    private Color colorInactive = new Color(Color.red.r, Color.red.g, Color.red.b, 0.1f);

    public void Activate()
    {
        gameObject.SetActive(true);
        // Picks a target at once, so the drill has a valid side as soon as it is shown.
        Next();
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    private void Next()
    {
        // Range(0, 2) on ints returns 0 or 1, so each side has an even chance.
        if (Random.Range(0, 2) == 0)
        {
            left = true;

            imageLeft.color = colorActive;
            imageRight.color = colorInactive;
        }
        else
        {
            left = false;

            imageLeft.color = colorInactive;
            imageRight.color = colorActive;
        }
    }

    public void ClickedLeft()
    {
        if (left)
        {
            // The next target is chosen before OnHit fires, so subscribers already see the new
            // round.
            Next();
            if (OnHit != null) { OnHit(true); }
            lessonManager.SpawnTextMsg(AreaType.GREEN, imageLeft.transform, imageLeft.transform.position);
        }
        else
        {
            if (OnHit != null) { OnHit(false); }
            lessonManager.SpawnTextMsg(AreaType.RED, imageLeft.transform, imageLeft.transform.position);
        }
    }

    public void ClickedRight()
    {
        if (!left)
        {
            Next();
            if (OnHit != null) { OnHit(true); }
            lessonManager.SpawnTextMsg(AreaType.GREEN, imageRight.transform, imageRight.transform.position);
        }
        else
        {
            if (OnHit != null) { OnHit(false); }
            lessonManager.SpawnTextMsg(AreaType.RED, imageRight.transform, imageRight.transform.position);
        }
    }
}
