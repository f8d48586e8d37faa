/*
 * Circular timing dial. An arrow orbits the dial centre until a mouse press or the Click method
 * stops it. HitArea then classifies where it stopped, shows feedback under the parent, and raises
 * OnHit. After each stop the arrow waits 1 second, may reverse direction, and accepts input 0.25
 * seconds later. Show and Hide slide the dial 300 units up and back to its starting position.
 */
using UnityEngine;
using DG.Tweening;

public class TimingCircle : MonoBehaviour
{
    public delegate void OnHitEvent(AreaType type);
    public event OnHitEvent OnHit;

    public static int HIT = 150;
    public static int HIT_BARELY = 75;

    private const float ANIMATION_TIME_SHOW = 0.5f;
    private const float ANIMATION_TIME_HIDE = 0.3f;

    private static float DELAY_MOVE = 1;
    private static float DELAY_CLICK = 0.25f;

    /// <summary>
    /// Degrees per frame. Update passes it to RotateAround without scaling by deltaTime, so a speed
    /// between 8 and 10 means 8 to 10 degrees per frame.
    /// </summary>
    private static float ARROW_SPEED_MIN = 8;

    public LessonManager lessonManager;
    public HitArea hitArea;
    public Transform arrow;

    private bool stop = true;
    private float arrowSpeed;
    private bool clickEnabled;

    private Vector3 posInitial;
    private Vector3 arrowPosInitial;

    void Start()
    {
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

        // Rotates around the dial's world position about Vector3.back. A positive speed moves in
        // one direction, and a negated speed moves in the other.
        arrow.RotateAround(transform.position, Vector3.back, arrowSpeed);
        
        if (clickEnabled && Input.GetMouseButtonDown(0))
        {
            SoundManager.getInstance().PlayTap();
            clickEnabled = false;
            Stop();
        }
    }

    public void Stop()
    {
        stop = true;

        try
        {
            RectTransform rect = arrow.GetComponent<RectTransform>();

            AreaType type = hitArea.checkAreaType(rect);
            // Feedback is spawned under the parent.
            lessonManager.SpawnTextMsg(type, transform.parent, arrow.transform.position);
            OnHit(type);

            Invoke("ResumeMovement", DELAY_MOVE);
        }
        catch (System.Exception e)
        {
            Debug.LogError("TimingCircle encountered exception " + e.ToString());
        }
    }

    private void ResumeMovement()
    {
        stop = false;

        // Flips the sign half the time, so after each hit the arrow may reverse direction. Its
        // speed stays the same.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            arrowSpeed = -arrowSpeed;
        }
        Invoke("EnableClick", DELAY_CLICK);
    }

    private void EnableClick()
    {
        clickEnabled = true;
    }

    public void Show()
    {
        Invoke("ResumeMovement", ANIMATION_TIME_SHOW);
        arrow.transform.localPosition = arrowPosInitial;
        // Slides up 300 from the current position, while Hide returns to the position stored in
        // Start.
        transform.DOLocalMove(new Vector3(transform.localPosition.x, transform.localPosition.y + 300, transform.localPosition.z), ANIMATION_TIME_SHOW);
    }

    public void Hide()
    {
        CancelInvoke();
        clickEnabled = false;
        stop = true;
        transform.DOLocalMove(posInitial, ANIMATION_TIME_HIDE);
    }

    /// <summary>
    /// A second input path next to the mouse check in Update. Both use the same clickEnabled flag,
    /// so only the first input in a round counts.
    /// </summary>
    public void Click()
    {
        if (clickEnabled)
        {
            SoundManager.getInstance().PlayTap();
            clickEnabled = false;
            Stop();
        }
    }
}
