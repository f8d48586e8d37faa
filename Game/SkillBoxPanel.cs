/*
 * Row of up to three skill boxes for one player's offense or defense skills. Init fills the boxes
 * from the player's skill strings. Show either slides the row into place and refreshes the costs,
 * or slides it up out of view. The active-skill and refresh calls skip the third box when it is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SkillBoxPanel : MonoBehaviour
{
    private const int ANIMATION_DISTANCE = 150;
    private const float ANIMATION_TIME_SHOW = 0.5f;
    private const float ANIMATION_TIME_HIDE = 0.3f;

    public GameSkillBox skillBox1;
    public GameSkillBox skillBox2;
    public GameSkillBox skillBox3;

    private Player player;
    private SkillBarType skillBarType;

    float posInitial;

    private void Awake()
    {

        // Recorded in Awake, so the resting height exists before Init or Show move the panel.
        posInitial = transform.localPosition.y;
    }

    public void Init(Player player, SkillBarType skillBarType)
    {
        this.player = player;
        this.skillBarType = skillBarType;

        string[] skills = skillBarType == SkillBarType.OFFENSE ? player.getOffenseSkills() : player.getDefenseSkills();

        // With two skills, the third box is hidden and the row shifts along its local x axis: 60
        // units (95 on iPad) for the local player, or 10 (15 on iPad) for the opponent. Translate
        // accumulates, so a second Init shifts the row again.
        if(skills.Length == 2)
        {
            skillBox1.Init(skills[0], player);
            skillBox2.Init(skills[1], player);
            skillBox3.gameObject.SetActive(false);

            int distance = 0;
            if (player == GameManager.getInstance().GetMe())
            {
                distance = AppManager.PLATFORM == Platform.IPAD ? 95 : 60;
            }
            else
            {
                distance = AppManager.PLATFORM == Platform.IPAD ? 15 : 10;
            }
            transform.Translate(distance, 0, 0);
        }
        else
        {
            // Only the first three strings are used; fewer than two throws.
            skillBox1.Init(skills[0], player);
            skillBox2.Init(skills[1], player);
            skillBox3.Init(skills[2], player);
        }
    }

    public void ShowActiveSkills(SkillType skill)
    {
        if(skillBox1.GetSkillInfo().type == skill)
        {
            skillBox1.Animate();
        }
        else if(skillBox2.GetSkillInfo().type == skill)
        {
            skillBox2.Animate();
        }
        else if(skillBox3.gameObject.activeSelf && skillBox3.GetSkillInfo().type == skill)
        {
            skillBox3.Animate();
        }
    }

    public void Refresh()
    {
        skillBox1.Refresh();
        skillBox2.Refresh();
        if (skillBox3.gameObject.activeSelf)
        {
            skillBox3.Refresh();
        }
    }

    public void Show(bool show)
    {
        if (show)
        {
            transform.DOLocalMoveY(posInitial, ANIMATION_TIME_SHOW);

            if (skillBarType == SkillBarType.OFFENSE)
            {
                skillBox1.RefreshSkillCost(player.getOffenseSkills());
                skillBox2.RefreshSkillCost(player.getOffenseSkills());
                if(skillBox3.gameObject.activeSelf)
                {
                    skillBox3.RefreshSkillCost(player.getOffenseSkills());
                }
            }
            else
            {
                skillBox1.RefreshSkillCost(player.getDefenseSkills());
                skillBox2.RefreshSkillCost(player.getDefenseSkills());
                if (skillBox3.gameObject.activeSelf)
                {
                    skillBox3.RefreshSkillCost(player.getDefenseSkills());
                }
            }
        }
        else
        {
            transform.DOLocalMoveY(posInitial + ANIMATION_DISTANCE, ANIMATION_TIME_HIDE);
        }
    }
}
