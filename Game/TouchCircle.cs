/*
 * Coloured circle that pulses in size and then shrinks away. It can be tapped once; the tap raises
 * OnHit, shows green or red feedback by its colour, and fades it out. Button.interactable serves
 * as the once-only flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TouchCircle : MonoBehaviour
{
    public delegate void OnHitEvent(bool success);
    public event OnHitEvent OnHit;

    public LessonManager lessonManager;

    private Sequence sequence;

    public void Init(Color color)
    {
        GetComponent<Image>().color = color;

        // The pulse shrinks to a random scale from 0.5 to 0.75 and grows back to 1.
        float scale = Random.Range(0.5f, 0.75f);

        // The pulses last 0.5 + 0.5 + 0.3 + 0.3 seconds, then the circle shrinks to zero in 0.3
        // seconds, about 1.9 seconds in total, before Hide runs.
        sequence = DOTween.Sequence().OnComplete(Hide);
        sequence.Append(transform.DOScale(Vector3.one * scale, 0.5f));
        sequence.Append(transform.DOScale(Vector3.one, 0.5f));
        sequence.Append(transform.DOScale(Vector3.one * scale, 0.3f));
        sequence.Append(transform.DOScale(Vector3.one, 0.3f));
        sequence.Append(transform.DOScale(Vector3.zero, 0.3f));
    }

    public void Click()
    {
        // Raised before Hide starts the fade, while IsGreen can still match the unchanged colour.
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

    private void Hide()
    {
        // Turning interactable off stops further taps and makes a second Hide call from the
        // sequence's OnComplete do nothing.
        if (GetComponent<Button>().interactable)
        {
            GetComponent <Button>().interactable = false;
            GetComponent<Image>().DOFade(0.0f, 0.3f);
        }
    }

    public bool IsGreen()
    {
        return GetComponent<Image>().color == Color.green;
    }
}
