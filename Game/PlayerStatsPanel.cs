/*
 * Fills a stats panel from a Player, showing the trophy count and handing its passive to
 * PassiveBox; Hide deactivates the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStatsPanel : MonoBehaviour {

    public Text textTrophies;
    public PassiveBox passiveBox;

    public void Init(Player player) {
        textTrophies.text = player.getTrophies().ToString();

        passiveBox.Init(player.GetPassive());
    }

    public void Hide() {
        this.gameObject.SetActive(false);
    }
}
