/*
 * Spawns TouchBar instances at random heights as children of this panel while it is active. About
 * 20% of them are red and the rest green. Each bar's hit is forwarded as OnHit, carrying whether
 * the bar was green. Deactivate destroys every spawned bar and clears the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class TouchBarPanel : MonoBehaviour
{
    public delegate void OnHitEvent(bool success);
    public event OnHitEvent OnHit;

    public static int SUCCESS = 25;
    public static int FAIL = 25;

    private static float TIME_PER_SPAWN = 0.1f;
    private static float SPAWN_RED_PERCENTAGE = 0.2f;

    public TouchBar touchBarPrefab;
    
    private float timeCounter = 0.0f;
    private List<TouchBar> touchBars = new List<TouchBar>();

    void Update()
    {
        // Update runs only while the panel is active, so spawning stops after Deactivate.
        timeCounter += Time.deltaTime;

        if (timeCounter > TIME_PER_SPAWN)
        {
            // Subtracting instead of zeroing keeps leftover time. Only one spawn roll runs per
            // frame, even after a long frame.
            timeCounter -= TIME_PER_SPAWN;
            // One roll every 0.1 seconds with a 35% chance gives about 3.5 new bars per second on
            // average.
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
        foreach(TouchBar touchBar in touchBars)
        {
            if (touchBar.gameObject != null)
            {
                Destroy(touchBar.gameObject);
            }
        }
        touchBars.Clear();
        gameObject.SetActive(false);
    }

    private void Spawn()
    {
        TouchBar touchBar = Instantiate(touchBarPrefab, transform);
        touchBars.Add(touchBar);

        if (UnityEngine.Random.Range(0.0f, 1.0f) <= SPAWN_RED_PERCENTAGE)
        {
            touchBar.Init(Color.red);
        }
        else
        {
            touchBar.Init(Color.green);
        }
        // Offsets the bar by a random y within the panel height, leaving 100 units at top and
        // bottom. For a panel 800 high, the offset is between -300 and 300.
        touchBar.transform.Translate(0, UnityEngine.Random.Range(-GetComponent<RectTransform>().rect.height / 2 + 100, GetComponent<RectTransform>().rect.height / 2 - 100), 0);
        // Ignores the bar's own success argument and reports the bar's colour instead, so tapping
        // a red bar counts as a failure.
        touchBar.OnHit += (bool success) =>
        {
            if (OnHit != null) { OnHit(touchBar.IsGreen()); }
        }; 
    }
}
