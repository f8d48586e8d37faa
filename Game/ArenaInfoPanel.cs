/*
 * Opens the full-screen arena list and refreshes each ArenaInfo child, so the current arena is
 * highlighted against fresh profile data.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ArenaInfoPanel : FullScreenPanel
{
    public void Show()
    {
        base.Show();

        foreach (ArenaInfo arenaInfo in GetComponentsInChildren<ArenaInfo>())
        {
            arenaInfo.Init();
        }
    }
}
