/*
 * One skill slot. Init parses a comma-separated skill string into a SkillInfo and icon, and
 * Refresh tints the slot by whether the player may use the skill and moves it back to its resting
 * height. Animate plays a pulse-and-drop sequence that the next Refresh undoes, and tapping for
 * info opens a GameSkillInfo popup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameSkillBox : MonoBehaviour
{
    static float ANIMATION_TIME_SCALE = 0.3f;
    static float ANIMATION_DISTANCE_SCALE = 1.2f;

    public GameSkillInfo skillInfo;
    public Image image;
    public Text textLevel;
    public Text textCost;
    public TutorialFinger tutorialFinger;

    private Player player;

    private SkillInfo info;
    private Sequence sequenceAnimate;

    private Vector3 posInitial;
    void Start()
    {
        posInitial = transform.localPosition;

        // A reusable sequence: two pulses to 1.2x, 1.2 s in all, while the box drops 25 units
        // during its first 0.5 s. Animate needs Start to have built it.
        sequenceAnimate = DOTween.Sequence().SetAutoKill(false);
        sequenceAnimate.Append(transform.DOScale(Vector3.one * ANIMATION_DISTANCE_SCALE, ANIMATION_TIME_SCALE));
        sequenceAnimate.Append(transform.DOScale(Vector3.one, ANIMATION_TIME_SCALE));
        sequenceAnimate.Append(transform.DOScale(Vector3.one * ANIMATION_DISTANCE_SCALE, ANIMATION_TIME_SCALE));
        sequenceAnimate.Append(transform.DOScale(Vector3.one, ANIMATION_TIME_SCALE));
        sequenceAnimate.Insert(0f, transform.DOLocalMoveY(transform.localPosition.y - 25f, 0.5f));
        sequenceAnimate.Pause();

    }

    /// <summary>
    /// The sequence is never killed on its own (SetAutoKill(false)), so it is killed with the box.
    /// </summary>
    void OnDestroy()
    {
        sequenceAnimate.Kill();
    }

    public void Init(string skill, Player player)
    {
        this.player = player;

        string[] subs = skill.Split(',');
        // Field 0 names the type and field 3 is the cost; fewer than four fields throws
        // IndexOutOfRangeException.
        SkillType skillType = Util.ParseEnum<SkillType>(subs[0]);
        info = new SkillInfo(skillType, subs[1], "0", "0", "0", subs[2], subs[3], "ANY");
        textCost.text = info.cost.ToString();

        image.sprite = SpriteManager.getInstance().GetSprite(info.type).sprite;

        Refresh();
    }

    public void ClickedInfo()
    {
        SoundManager.getInstance().PlayClick();

        string skillDescription = SpriteManager.getInstance().GetSkillDescription(info, false);
        skillInfo.Show(skillDescription, info);
    }

    public void Refresh()
    {
        // Returns to the height recorded in Start, undoing the drop from Animate.
        transform.DOLocalMoveY(posInitial.y, 0.3f);
        if (player.IsSkillValid(info.type))
        {
            Enable();
        }
        else
        {
            Disable();
        }
    }

    /// <summary>
    /// Takes the fourth field of the first entry whose type matches this box; if nothing matches,
    /// the cost text is left unchanged.
    /// </summary>
    public void RefreshSkillCost(string[] skills)
    {
        foreach (string skillStr in skills)
        {
            string[] subs = skillStr.Split(',');
            SkillType skillType = Util.ParseEnum<SkillType>(subs[0]);
            if(skillType == info.type)
            {
                textCost.text = subs[3];
                break;
            }
        }
    }

    private void Enable()
    {
        image.DOColor(Color.white, 0.5f);
    }

    private void Disable()
    {
        // Unusable skills fade to dark grey over 0.5 s rather than switching at once.
        image.DOColor(new Color(0.3f, 0.3f, 0.3f), 0.5f);
    }

    public void Animate()
    {
        sequenceAnimate.Restart();
    }

    public SkillInfo GetSkillInfo()
    {
        return info;
    }

    public void ShowTutorialFinger(bool show)
    {
        if (show)
        {
            tutorialFinger.Show();
        }
        else
        {
            tutorialFinger.Hide();
        }
    }
}
