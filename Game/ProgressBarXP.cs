/*
 * Lesson XP bar. Show resets it to zero out of LessonManager.XP_PER_LESSON and scales it in.
 * IncrementValue and DecrementValue change the count, tween the fill, and flash a floating "+n" or
 * "-n" label. Stars unlock at 50%, 75% and 100%, and the third star raises OnComplete. Start
 * builds the label animations once, and later calls replay them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ProgressBarXP : MonoBehaviour
{
    public delegate void OnCompleteEvent();
    /// <summary>
    /// Raised when the third star unlocks, at the moment the bar reaches full.
    /// </summary>
    public event OnCompleteEvent OnComplete;

    public Image image;
    public Text textXP;
    public Image imageProgressStar1;
    public Image imageProgressStar2;
    public Image imageProgressStar3;

    public Text textXPChange;

    /// <summary>
    /// The value at which the bar is full. Reset sets it from the lesson's XP per lesson.
    /// </summary>
    private int full;
    private int current;
    /// <summary>
    /// Star count from 0 to 3. It picks which threshold check runs next, and GetStars returns it.
    /// </summary>
    private int stars;

    public static readonly float ANIMATION_TIME = 0.3f;
    public static readonly float ANIMATION_TIME_SHOW = 0.5f;
    public static readonly float ANIMATION_TIME_HIDE = 0.3f;

    private Sequence sequenceXPGain;
    private Sequence sequenceXPLoss;

    private void Start()
    { 
        textXPChange.transform.localScale = Vector3.zero;

        sequenceXPGain = DOTween.Sequence();
        // Auto-kill is turned off so the same paused sequence can be started again with Restart on
        // every change instead of being rebuilt.
        sequenceXPGain.SetAutoKill(false);
        sequenceXPGain.Append(textXPChange.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        sequenceXPGain.AppendInterval(0.3f);
        sequenceXPGain.Append(textXPChange.transform.DOScale(Vector3.zero, 0.2f));
        sequenceXPGain.Pause();

        sequenceXPLoss = DOTween.Sequence();
        sequenceXPLoss.SetAutoKill(false);
        sequenceXPLoss.Append(textXPChange.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack));
        sequenceXPLoss.AppendInterval(0.3f);
        sequenceXPLoss.Append(textXPChange.transform.DOScale(Vector3.zero, 0.2f));
        sequenceXPLoss.Pause();
    }

    private void Reset()
    {
        stars = 0;
        image.fillAmount = 0;
        current = 0;
        full = LessonManager.XP_PER_LESSON;
        textXP.text = current + "/" + full;

        DisableProgressStar(imageProgressStar1);
        DisableProgressStar(imageProgressStar2);
        DisableProgressStar(imageProgressStar3);
    }

    public void IncrementValue(int value)
    {
        AnimateXPChange(value);
        current += value;

        // The checks form an else-if chain, so a single call unlocks at most one star. With full =
        // 100, adding 60 from 0 gives the first star only, even though 60 is past 50.
        if (stars == 0 && current >= full*0.5f)
        {
            EnableProgressStar(imageProgressStar1);
            stars = 1;
        }
        else if(stars == 1 && current >= full * 0.75)
        {
            EnableProgressStar(imageProgressStar2);
            stars = 2;
        }
        else if(stars == 2 && current >= full)
        {
            // Clamps to full so the text reads "full/full" and the fill ends at exactly 1.
            current = full;
            EnableProgressStar(imageProgressStar3);
            stars = 3;

            OnComplete();
        }

        textXP.text = current + "/" + full;
        // Fill fraction is current/full; 75 of 100 tweens the fill to 0.75 over 0.3 seconds.
        image.DOFillAmount((float)current/full, ANIMATION_TIME);
    }

    private void AnimateXPChange(int value)
    {
        // A value of zero sets no text and plays no animation.
        if (value > 0)
        {
            textXPChange.text = "+" + value;
            textXPChange.color = Color.green;
            sequenceXPGain.Restart(true);
        }
        else if (value < 0)
        {
            textXPChange.text = value.ToString();
            textXPChange.color = Color.red;
            sequenceXPLoss.Restart(true);
        }
    }

    /// <summary>
    /// The value is subtracted and floored at 0. Stars already earned are kept.
    /// </summary>
    public void DecrementValue(int value)
    {
        current -= value;

        if (current < 0)
        {
            current = 0;
        }

        textXP.text = current + "/" + full;
        // Passes the negated amount, so a positive decrement shows as red "-n" through the loss
        // sequence.
        AnimateXPChange(-value);
        image.DOFillAmount((float)current / full, ANIMATION_TIME);
    }

    public void Show()
    {
        // Resets before the panel becomes visible, so it never shows the values from the last
        // lesson.
        Reset();
        gameObject.SetActive(true);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, ANIMATION_TIME_SHOW).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        // Disables the GameObject only after the shrink tween ends, so the scale-out stays
        // visible.
        transform.DOScale(Vector3.zero, ANIMATION_TIME_HIDE).OnComplete(Disable);
    }

    private void Disable()
    {
        gameObject.SetActive(false);
    }

    private void EnableProgressStar(Image imageStar)
    {
        SoundManager.getInstance().PlayStarGain();
        // Enlarges the earned star to 1.25 and turns it white. DisableProgressStar sets it back to
        // scale 1 and grey.
        imageStar.transform.DOScale(Vector3.one * 1.25f, 0.5f).SetEase(Ease.OutBack);
        imageStar.color = Color.white;
    }

    private void DisableProgressStar(Image imageStar)
    {
        imageStar.transform.localScale = Vector3.one;
        imageStar.color = Color.grey;
    }

    public int GetStars()
    {
        return stars;
    }
}
