/*
 * Skill button for a UI bar. Init fills in the icon, name and cost for a skill type, and Enable
 * switches between white and grey tints. A click is passed on through OnClick with the button
 * itself as the argument, and Refresh can later replace the cost from a comma-separated skill
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAction : MonoBehaviour
{
    public SkillType skillType;
    public Button button;
    public Image image;
    public Image imageCost;
    public Text text;
    public Text textCost;

    public delegate void OnClickEvent(ButtonAction button);
    public event OnClickEvent OnClick;

    private bool isEnabled;

    public void Init(SkillType type)
    {
        skillType = type;
        image.sprite = SpriteManager.getInstance().GetSprite(type).sprite;
        // Underscores become spaces before title-casing, so TAIL_WHIP is passed on as "TAIL WHIP".
        text.text = Util.ToTitleCase(type.ToString().Replace('_', ' '));

        // CHARGE shows no cost: its cost icon is not activated here and textCost keeps whatever
        // text it already had.
        if (type != SkillType.CHARGE)
        {
            imageCost.gameObject.SetActive(true);
            textCost.text = PlayerProfile.getInstance().GetSkillDict()[type].cost.ToString();
        }
    }

    public void Enable(bool enable)
    {
        if (enable)
        {
            isEnabled = true;
            image.color = Color.white;
            text.color = Color.white;
            imageCost.color = Color.white;
            textCost.color = Color.white;
        }
        else
        {
            isEnabled = false;
            image.color = Color.grey;
            text.color = Color.grey;
            imageCost.color = Color.grey;
            textCost.color = Color.grey;
        }

        // Both branches leave the button interactable; only the tint and IsEnabled differ.
        SetInteractable(true);
    }

    public void SetInteractable(bool interactable)
    {
        button.interactable = interactable;
    }

    public SkillType GetSkillType()
    {
        return skillType;
    }

    public void Refresh(string skillStr)
    {
        string[] subs = skillStr.Split(',');
        // The fourth comma-separated field is the cost; a string with fewer than four fields
        // throws IndexOutOfRangeException.
        string cost = subs[3];
        textCost.text = cost;
    }

    public bool IsEnabled()
    {
        return isEnabled;
    }

    public void Clicked()
    {
        if (OnClick != null)
        {
            OnClick(this);
        }
    }
}
