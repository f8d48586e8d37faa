/*
 * Spawns TouchCircle instances at random spots inside this panel while it is active. About 40% of
 * them are red and the rest green. Each circle's hit is forwarded as OnHit, carrying whether the
 * circle was green. Deactivate destroys every spawned circle and clears the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchCirclePanel : MonoBehaviour
{
    public delegate void OnHitEvent(bool success);
    public event OnHitEvent OnHit;

    public static int SUCCESS = 25;
    public static int FAIL = 25;

    private static float TIME_PER_SPAWN = 0.1f;
    /// <summary>
    /// Red share of spawns, twice the 20% used for touch bars.
    /// </summary>
    private static float SPAWN_RED_PERCENTAGE = 0.4f;

    public TouchCircle touchCirclePrefab;

    private float timeCounter = 0.0f;
    private List<TouchCircle> touchCircles = new List<TouchCircle>();

    void Update()
    {
        timeCounter += Time.deltaTime;

        if (timeCounter > TIME_PER_SPAWN)
        {
            timeCounter -= TIME_PER_SPAWN;
            // One roll every 0.1 seconds with a 35% chance gives about 3.5 new circles per second
            // on average.
            if (UnityEngine.Random.Range(0.0f, 1.0f) <= 0.35f)
            {
                Spawn();
            }
        }
    }

    public void Activate()
    {
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        foreach (TouchCircle touchCircle in touchCircles)
        {
            if (touchCircle.gameObject != null)
            {
                Destroy(touchCircle.gameObject);
            }
        }
        touchCircles.Clear();
        gameObject.SetActive(false);
    }

    private void Spawn()
    {
        TouchCircle touchCircle = Instantiate(touchCirclePrefab, transform);
        touchCircles.Add(touchCircle);

        if (UnityEngine.Random.Range(0.0f, 1.0f) <= SPAWN_RED_PERCENTAGE)
        {
            touchCircle.Init(Color.red);
        }
        else
        {
            touchCircle.Init(Color.green);
        }
        // Centres the circle in the panel before the random offset, so the offset is measured from
        // the middle.
        touchCircle.transform.localPosition = Vector3.zero;
        // Random x and y within the panel, each leaving a 100-unit margin. For a 1000 by 600
        // panel, x is between -400 and 400 and y is between -200 and 200.
        touchCircle.transform.Translate(UnityEngine.Random.Range(-GetComponent<RectTransform>().rect.width / 2 + 100, GetComponent<RectTransform>().rect.width / 2 - 100), UnityEngine.Random.Range(-GetComponent<RectTransform>().rect.height / 2 + 100, GetComponent<RectTransform>().rect.height / 2 - 100), 0);
        // Reports the circle's colour, not the success flag, so a tap on a red circle counts as a
        // miss.
        touchCircle.OnHit += (bool success) =>
        {
            if (OnHit != null) { OnHit(touchCircle.IsGreen()); }
        };
    }
}
