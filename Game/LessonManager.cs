using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Runs the lesson chosen in the menu (selectedLesson) with the panel its LessonType names. Every hit
/// moves the XP bar; when the bar's third star lights the lesson ends: the panel and the bar leave, the
/// stars go to the server, and the award (onLessonAward) opens LessonCompletePanel, whose close returns
/// to the menu.
/// </summary>
public class LessonManager : MonoBehaviour
{
    /// <summary>
    /// The XP bar's full value: stars at 500, 750 and 1000, far enough apart that no single hit
    /// (at most 150) passes two of them, so the text never reads past full.
    /// </summary>
    public static readonly int XP_PER_LESSON = 1000;

    /// <summary>
    /// Set by the menu before it loads the "Lesson" scene.
    /// </summary>
    public static LessonType selectedLesson;

    private static float DELAY_END = 1.0f;

    public ProgressBarXP progressBarXP;
    public TapPanel tapPanel;
    public TimingBar timingBar;
    public TimingCircle timingCircle;
    public TouchBarPanel touchBarPanel;
    public TouchCirclePanel touchCirclePanel;
    public Text textTitle;
    public Text textMsgPrefab;

    private bool complete;

    void Start()
    {
        textTitle.text = selectedLesson.ToString().Replace('_', ' ');

        tapPanel.OnHit += (bool success) => OnHit(success, TapPanel.SUCCESS, TapPanel.FAIL);
        touchBarPanel.OnHit += (bool success) => OnHit(success, TouchBarPanel.SUCCESS, TouchBarPanel.FAIL);
        touchCirclePanel.OnHit += (bool success) => OnHit(success, TouchCirclePanel.SUCCESS, TouchCirclePanel.FAIL);
        timingBar.OnHit += (AreaType type) => OnTimingHit(type, TimingBar.HIT, TimingBar.HIT_BARELY);
        timingCircle.OnHit += (AreaType type) => OnTimingHit(type, TimingCircle.HIT, TimingCircle.HIT_BARELY);
        progressBarXP.OnComplete += OnComplete;

        // The timing panels wait off screen and slide in on Show; the unused one is switched off.
        timingBar.gameObject.SetActive(GetLessonPanel() == timingBar);
        timingCircle.gameObject.SetActive(GetLessonPanel() == timingCircle);

        progressBarXP.Show();
        ShowLessonPanel(true);
    }

    /// <summary>
    /// RUN and ATTACK are taps on the lit side, the flying lessons tap bars and circles, and the fire
    /// and idle attacks are timing stops.
    /// </summary>
    private MonoBehaviour GetLessonPanel()
    {
        switch (selectedLesson)
        {
            case LessonType.FLY_TAP_CIRCLE:
                return touchCirclePanel;
            case LessonType.FLY_TAP_BAR:
            case LessonType.FLY_GLIDE:
                return touchBarPanel;
            case LessonType.FIRE:
            case LessonType.IDLE_ATTACK:
                return timingBar;
            case LessonType.FLY_FIRE:
            case LessonType.FLY_IDLE_ATTACK:
                return timingCircle;
            default:
                return tapPanel;
        }
    }

    private void ShowLessonPanel(bool show)
    {
        MonoBehaviour panel = GetLessonPanel();
        if (panel == tapPanel) { if (show) tapPanel.Activate(); else tapPanel.Deactivate(); }
        else if (panel == touchBarPanel) { if (show) touchBarPanel.Activate(); else touchBarPanel.Deactivate(); }
        else if (panel == touchCirclePanel) { if (show) touchCirclePanel.Activate(); else touchCirclePanel.Deactivate(); }
        else if (panel == timingBar) { if (show) timingBar.Show(); else timingBar.Hide(); }
        else { if (show) timingCircle.Show(); else timingCircle.Hide(); }
    }

    /// <summary>
    /// A hit on the right side, bar or circle adds XP; a miss takes XP away.
    /// </summary>
    private void OnHit(bool success, int gain, int loss)
    {
        if (complete) return;

        if (success)
        {
            progressBarXP.IncrementValue(gain);
        }
        else
        {
            progressBarXP.DecrementValue(loss);
        }
    }

    /// <summary>
    /// GREEN adds the full hit, BLUE the barely hit, RED nothing.
    /// </summary>
    private void OnTimingHit(AreaType type, int hit, int hitBarely)
    {
        if (complete) return;

        if (type == AreaType.GREEN)
        {
            progressBarXP.IncrementValue(hit);
        }
        else if (type == AreaType.BLUE)
        {
            progressBarXP.IncrementValue(hitBarely);
        }
    }

    /// <summary>
    /// Later hits no longer count; the last hit text plays before the panel leaves.
    /// </summary>
    private void OnComplete()
    {
        complete = true;
        Invoke("EndLesson", DELAY_END);
    }

    private void EndLesson()
    {
        ShowLessonPanel(false);
        progressBarXP.Hide();
        SFX.getInstance().SendCompleteLesson(progressBarXP.GetStars());
    }

    /// <summary>
    /// Shows the grade of a hit ("Perfect!", "Good!", "Miss!") at position, under parent; it pops up,
    /// rises and is removed.
    /// </summary>
    public void SpawnTextMsg(AreaType type, Transform parent, Vector3 position)
    {
        Text text = Instantiate(textMsgPrefab, parent);
        text.gameObject.SetActive(true);
        text.transform.position = position;

        if (type == AreaType.GREEN)
        {
            text.text = "Perfect!";
            text.color = Color.green;
        }
        else if (type == AreaType.BLUE)
        {
            text.text = "Good!";
            text.color = Color.blue;
        }
        else
        {
            text.text = "Miss!";
            text.color = Color.red;
        }

        text.transform.localScale = Vector3.zero;
        Sequence sequence = DOTween.Sequence();
        sequence.Append(text.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack));
        sequence.Append(text.transform.DOLocalMoveY(text.transform.localPosition.y + 100, 0.5f));
        sequence.OnComplete(() => Destroy(text.gameObject));
    }
}
