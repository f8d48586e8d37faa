/*
 * Vertical timing bar. After Show, an arrow moves up and down between -250 and 250 in local y
 * until a mouse press stops it. HitArea then classifies the arrow position, a feedback text is
 * spawned, and OnHit reports the area. The arrow moves again 1 second after a hit, and clicks come
 * back 0.2 seconds later. Hide cancels all pending restarts and slides the bar back to where it
 * was in Start.
 */
using UnityEngine;
using DG.Tweening;

public class TimingBar : MonoBehaviour
{
    public delegate void OnHitEvent(AreaType type);
    public event OnHitEvent OnHit;

    public static int HIT = 150;
    public static int HIT_BARELY = 75;

    private const float ANIMATION_TIME_SHOW = 0.5f;
    private const float ANIMATION_TIME_HIDE = 0.3f;

    private static int MAX = 250;
    private static int MIN = -250;

    /// <summary>
    /// DELAY_MOVE is the pause after a hit before the arrow moves again. DELAY_CLICK is the extra
    /// wait before a new press is accepted.
    /// </summary>
    private static float DELAY_MOVE = 1;
    private static float DELAY_CLICK = 0.2f;

    private static float ARROW_SPEED_MIN = 600;

    public LessonManager lessonManager;
    public HitArea hitArea;
    public Transform arrow;

    private bool moveUp = true;
    private bool stop = true;
    private float arrowSpeed;
    private bool clickEnabled;

    private Vector3 posInitial;
    private Vector3 arrowPosInitial;

    void Start()
    {
        // Speed in local units per second, picked once between 600 and 750. At 600 a full 500-unit
        // sweep takes about 0.83 seconds.
        arrowSpeed = UnityEngine.Random.Range(ARROW_SPEED_MIN, ARROW_SPEED_MIN * 1.25f);
        arrowPosInitial = arrow.localPosition;
        posInitial = transform.localPosition;
    }

    void Update()
    {
        if (stop)
        {
            return;
        }

        RectTransform rect = arrow.GetComponent<RectTransform>();
        // Direction flips only after the arrow reaches a bound, so it can pass the bound by one
        // frame's step before turning back.
        if (rect.localPosition.y >= MAX)
        {
            moveUp = false;
        }
        else if (rect.localPosition.y <= MIN)
        {
            moveUp = true;
        }

        if (moveUp)
        {
            rect.localPosition = new Vector3(0, rect.localPosition.y + Time.deltaTime * arrowSpeed, 0);
        }
        else
        {
            rect.localPosition = new Vector3(0, rect.localPosition.y - Time.deltaTime * arrowSpeed, 0);
        }

        // The press is checked after this frame's move, so the arrow position judged is the one
        // drawn in this frame.
        if (clickEnabled && Input.GetMouseButtonDown(0))
        {
            SoundManager.getInstance().PlayTap();
            clickEnabled = false;
            Stop();
        }
    }

    /// <summary>
    /// Classifies where the arrow stopped, shows feedback, notifies listeners, then schedules
    /// ResumeMovement. Exceptions are logged, which skips the rescheduled movement.
    /// </summary>
    public void Stop()
    {
        stop = true;

        try
        {
            RectTransform rect = arrow.GetComponent<RectTransform>();

            AreaType type = hitArea.checkAreaType(rect);
            lessonManager.SpawnTextMsg(type, transform, arrow.transform.position);
            OnHit(type);

            Invoke("ResumeMovement", DELAY_MOVE);
        }
        catch (System.Exception e)
        {
            Debug.LogError("TimingBar encountered exception " + e.ToString());
        }
    }

    private void ResumeMovement()
    {
        stop = false;
        Invoke("EnableClick", DELAY_CLICK);
    }

    private void EnableClick()
    {
        clickEnabled = true;
    }

    /// <summary>
    /// Movement starts only once the 0.5-second slide-in ends. Clicks stay disabled for another 0.2
    /// seconds after that, through ResumeMovement.
    /// </summary>
    public void Show()
    {
        Invoke("ResumeMovement", ANIMATION_TIME_SHOW);
        arrow.transform.localPosition = arrowPosInitial;
        // Moves 200 right of the current x, while Hide returns to the position stored in Start.
        transform.DOLocalMoveX(transform.localPosition.x + 200, ANIMATION_TIME_SHOW);
    }

    public void Hide()
    {
        // Cancels pending ResumeMovement and EnableClick calls, so a hidden bar cannot start
        // moving or accept input again by itself.
        CancelInvoke();
        clickEnabled = false;
        stop = true;
        transform.DOLocalMove(posInitial, ANIMATION_TIME_HIDE);
    }
}
