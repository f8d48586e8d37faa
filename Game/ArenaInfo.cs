/*
 * Colours one arena entry: the entry matching the player's current arena is drawn in full white,
 * and every other entry is dimmed to light grey.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaInfo : MonoBehaviour
{
    public ArenaType arenaType;

    public Text textName;

    public void Init()
    {
        textName.text = arenaType.ToString();

        if (PlayerProfile.getInstance().GetArena() == arenaType)
        {
            textName.color = Color.white;
            GetComponent<Image>().color = Color.white;
        }
        else
        {
            // Grey 200 of 255 on both the label and the background marks arenas other than the
            // current one.
            textName.color = new Color32(200, 200, 200, 255);
            GetComponent<Image>().color = new Color32(200, 200, 200, 255);
        }
    }
}
