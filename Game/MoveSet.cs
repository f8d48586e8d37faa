/*
 * One history entry: the round label "#n" and the icons of the two skills played that round, set
 * by Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveSet : MonoBehaviour
{
    public Text textRound;
    public Image imageSkill1;
    public Image imageSkill2;

    public void Init(int round, SkillType skill1, SkillType skill2)
    {
        textRound.text = "#" + round;
        imageSkill1.sprite = SpriteManager.getInstance().GetSprite(skill1).sprite;
        imageSkill2.sprite = SpriteManager.getInstance().GetSprite(skill2).sprite;
    }
}
