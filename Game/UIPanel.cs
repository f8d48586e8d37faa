/*
 * Panel that slides in to the local origin and slides out to 1500 units left of where it started.
 * After sliding out, it snaps back to its original spot and deactivates, so the next Show starts
 * from there.
 */
using UnityEngine;
using DG.Tweening;

public class UIPanel : MonoBehaviour
{
    public static float ANIMATION_TIME_SHOW = 0.3f;
    public static float ANIMATION_TIME_HIDE = 0.3f;
    protected Vector3 posInitial;
    protected Vector3 posHide;

    void Awake()
    {
        posInitial = transform.localPosition;
        posHide = new Vector3(posInitial.x - 1500, 0);
    }

    public void Show()
    {
        SoundManager.getInstance().PlayWindowSlideIn();
        // The object is activated before the tween starts, so the slide is visible.
        Enable();
        transform.DOLocalMove(Vector3.zero, ANIMATION_TIME_SHOW);
    }

    public void Hide()
    {
        SoundManager.getInstance().PlayWindowSlideOut();
        transform.DOLocalMove(posHide, ANIMATION_TIME_HIDE).OnComplete(Disable);
    }

    void Enable()
    {
        gameObject.SetActive(true);
    }

    void Disable()
    {
        transform.localPosition = posInitial;
        gameObject.SetActive(false);
    }
}
