/*
 * Shows one arena badge: all six badge images are hidden, then the one matching the given
 * ArenaType is shown. The shown image becomes the Button's target graphic, and the label shows the
 * enum name. Init can be called again to switch badges, because every image is hidden first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaBadge : MonoBehaviour
{
    public Text textArena;
    public Image imageBronze;
    public Image imageSilver;
    public Image imageGold;
    public Image imagePro;
    public Image imageLegendary;
    public Image imageGod;

    public void Init(ArenaType type)
    {
        imageBronze.gameObject.SetActive(false);
        imageSilver.gameObject.SetActive(false);
        imageGold.gameObject.SetActive(false);
        imagePro.gameObject.SetActive(false);
        imageLegendary.gameObject.SetActive(false);
        imageGod.gameObject.SetActive(false);

        Image image = null;

        switch (type)
        {
            case ArenaType.BRONZE:
                image = imageBronze;
                break;
            case ArenaType.SILVER:
                image = imageSilver;
                break;
            case ArenaType.GOLD:
                image = imageGold;
                break;
            case ArenaType.PRO:
                image = imagePro;
                break;
            case ArenaType.LEGENDARY:
                image = imageLegendary;
                break;
            case ArenaType.GOD:
                image = imageGod;
                break;
        }

        // Only the selected image is turned on. This happens after the switch, so exactly one
        // badge is visible for a listed arena.
        image.gameObject.SetActive(true);
        // Points the Button's colour transitions at the visible badge, so press and hover tints
        // apply to what the player sees.
        GetComponent<Button>().targetGraphic = image;
        textArena.text = type.ToString();
    }
}
