/*
 * Star icon that starts hidden at zero scale and, after a given delay, plays a sound and pops up
 * to full size.
 */
using UnityEngine;
using DG.Tweening;

public class Star : MonoBehaviour
{
    void Start()
    {
        Reset();
    }

    public void ShowWithDelay(float delay)
    {
        // Show is invoked by its method name, so renaming it stops this call from finding it.
        Invoke("Show", delay);
    }

    void Show()
    {
        SoundManager.getInstance().PlayStarGain();
        transform.DOScale(Vector3.one, 1.0f).SetEase(Ease.OutBack);
    }

    public void Reset()
    {
        transform.localScale = Vector3.zero;
    }
}
