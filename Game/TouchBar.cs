/*
 * Coloured bar that moves toward the right edge of the screen. It can be tapped once; the tap
 * raises OnHit, shows green or red feedback by its colour, and fades it out. When the move
 * finishes without a tap, the bar fades out the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TouchBar : MonoBehaviour
{
    public delegate void OnHitEvent(bool success);
    public event OnHitEvent OnHit;

    public LessonManager lessonManager;

    private Sequence sequence;
    /// <summary>
    /// Guards Click and Hide so that a tap and the end of the move each take effect at most once.
    /// </summary>
    private bool active = true;

    public void Init(Color color)
    {
        GetComponent<Image>().color = color;

        sequence = DOTween.Sequence().OnComplete(Hide);
        // Moves linearly to 100 pixels past the right screen edge over a random 1.5 to 3 seconds,
        // so bars move at different speeds.
        sequence.Append(transform.DOMoveX(Screen.width + 100, Random.Range(1.5f, 3f)).SetEase(Ease.Linear));
    }

    public void Click()
    {
        if (active)
        {
            // OnHit is raised before Hide starts fading. IsGreen compares the whole colour
            // including alpha, so after the fade it would no longer match green.
            if (OnHit != null) { OnHit(true); }
            sequence.Pause();

            if (IsGreen())
            {
                lessonManager.SpawnTextMsg(AreaType.GREEN, transform.parent, transform.position);
            }
            else
            {
                lessonManager.SpawnTextMsg(AreaType.RED, transform.parent, transform.position);
            }

            Hide();
        }
    }

    private void Hide()
    {
        if (active)
        {
            active = false;
            GetComponent<Image>().DOFade(0.0f, 0.3f);
        }
    }

    public bool IsGreen()
    {
        // Exact Color equality. Only bars set up with Color.green count, and only until the fade
        // changes their alpha.
        return GetComponent<Image>().color == Color.green;
    }
}
