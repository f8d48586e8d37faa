/*
 * Builds and drives a sliding panel of skill buttons for the local player. On Start it records the
 * panel's resting local Y, wires the charge button and clones it once per offense and defense
 * skill into two lists. Show and ShowWithTargetButtonEnabled refresh both lists and activate only
 * the list that matches the player's current role: offense if they are the offense player, defense
 * otherwise. They then set which buttons are enabled and tween the panel up by 560 units, while
 * Hide disables the buttons and tweens it back. Clicking an enabled button sends the skill,
 * disables the buttons and logs an analytics event; clicking a disabled one shows a notice.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using DG.Tweening;

public class ActionButtonPanel : MonoBehaviour
{
    /// <summary>
    /// Durations in seconds for the DOTween local Y moves in ShowOnly and Hide.
    /// </summary>
    public static float ANIMATION_TIME_SHOW = 0.3f;
    public static float ANIMATION_TIME_HIDE = 0.3f;

    /// <summary>
    /// Horizontal spacing, in local units, between cloned skill buttons.
    /// </summary>
    private static int DISTANCE_BETWEEN_BUTTONS = 230;

    /// <summary>
    /// Used both as the charge skill button and as the template that CreateActionButton clones for
    /// every other skill.
    /// </summary>
    public ButtonAction buttonCharge;

    /// <summary>
    /// Resting local Y captured in Start, before any tween moves the panel; ShowOnly moves to this
    /// plus 560 and Hide returns here.
    /// </summary>
    private float posInitial;
    
    private List<ButtonAction> offenseButtons = new List<ButtonAction>();
    private List<ButtonAction> defenseButtons = new List<ButtonAction>();

    private void Start()
    {
        posInitial = this.transform.localPosition.y;

        buttonCharge.OnClick += SkillButtonClicked;
        InitActionButtons(GameManager.getInstance().GetMe().getOffenseSkills(), offenseButtons);
        InitActionButtons(GameManager.getInstance().GetMe().getDefenseSkills(), defenseButtons);
	}
    
	private void SkillButtonClicked(ButtonAction buttonClicked)
    {
        SoundManager.getInstance().PlayClick();
        // Enabled state comes from Player.IsSkillValid in Show, so a click the player cannot
        // afford falls to the notice branch below.
        if (buttonClicked.IsEnabled())
        {
            SFX.getInstance().SendGameAction(buttonClicked.GetSkillType());
            // Disabling right after sending the action stops a second click from sending another
            // skill.
            DisableButtons();
            PlayerProfile.getInstance().AddToPreviousSkill(buttonClicked.GetSkillType());
            Analytics.CustomEvent("skillUsed", new Dictionary<string, object> {
                { "skill", buttonClicked.GetSkillType() },
                { "playerLevel", PlayerProfile.getInstance().GetLevel() },
                { "arenaLevel", PlayerProfile.getInstance().GetArenaLevel() }
            });
        }
        else
        {
            if (GameManager.getInstance().IsTutorial())
            {
                NotifyMessage.getInstance().Show(NotifyMessage.MESSAGE_USE_SKILL_LATER, false);
            }
            else
            {
                NotifyMessage.getInstance().Show(NotifyMessage.MESSAGE_MORE_ENERGY, false);
            }
        }
    }
    
    private void InitActionButtons(string[] skills, List<ButtonAction> buttons)
    {  
        // Buttons are laid out left to right, starting one spacing left of center. With three
        // skills that gives x = -230, 0 and 230. With two skills the start moves to -115, so they
        // sit at -115 and 115. Any other count also starts at -230.
        int x = -DISTANCE_BETWEEN_BUTTONS;
        if (skills.Length == 2)
        {
            x = -DISTANCE_BETWEEN_BUTTONS / 2;
        }

        foreach (string skillSerialized in skills)
        {
            // Only the first comma-separated field of each skill string names the SkillType; the
            // whole string is passed to Refresh later.
            SkillType skill = Util.ParseEnum<SkillType>(skillSerialized.Split(',')[0]);
            ButtonAction button = CreateActionButton(skill, x);
            button.OnClick += SkillButtonClicked;
            buttons.Add(button);
            x += DISTANCE_BETWEEN_BUTTONS;
        }
    }
    
    /// <summary>
    /// Hands each serialized skill to the first button of the same type; a skill with no matching
    /// button is skipped.
    /// </summary>
    private void RefreshActionButtons(string[] skills, List<ButtonAction> buttons)
    {
        foreach (string skillSerialized in skills)
        {
            SkillType skill = Util.ParseEnum<SkillType>(skillSerialized.Split(',')[0]);
            foreach (ButtonAction button in buttons)
            {
                if (button.skillType == skill)
                {
                    button.Refresh(skillSerialized);
                    break;
                }
            }

        }
    }
    
    public void Show()
    {
        ShowOnly();
        
        Player me = GameManager.getInstance().GetMe();
        // Offense buttons are the default; they are swapped below when the local player is not the
        // current offense player.
        List<ButtonAction> showedButtons = offenseButtons;
        List<ButtonAction> hidedButtons = defenseButtons;
        if (me != GameManager.getInstance().GetOffensePlayer())
        {
            showedButtons = defenseButtons;
            hidedButtons = offenseButtons;
        }

        foreach (ButtonAction button in hidedButtons)
        {
            button.gameObject.SetActive(false);
        }

        foreach (ButtonAction button in showedButtons)
        {
            button.gameObject.SetActive(true);
            // Each visible button is enabled only when the player may use that skill now.
            button.Enable(me.IsSkillValid(button.GetSkillType()));
        }

        buttonCharge.Enable(GameManager.getInstance().GetMe().IsSkillValid(SkillType.CHARGE));
    }

    private void ShowOnly()
    {
        SoundManager.getInstance().PlayWoosh();

        RefreshActionButtons(GameManager.getInstance().GetMe().getOffenseSkills(), offenseButtons);
        RefreshActionButtons(GameManager.getInstance().GetMe().getDefenseSkills(), defenseButtons);
        // The target is relative to posInitial, so repeated calls do not drift upward.
        transform.DOLocalMoveY(posInitial + 560, ANIMATION_TIME_SHOW);
    }

    public void DisableButtons()
    {
        buttonCharge.Enable(false);
        buttonCharge.SetInteractable(false);
        // GetComponentsInChildren skips inactive objects by default, so role buttons hidden by
        // SetActive(false) are not touched here.
        foreach (ButtonAction button in GetComponentsInChildren<ButtonAction>())
        {
            button.Enable(false);
            button.SetInteractable(false);
        }
    }

    public void Hide()
    {
        DisableButtons();
        transform.DOLocalMoveY(posInitial, ANIMATION_TIME_HIDE);
    }

    /// <summary>
    /// Cloning the charge button gives every skill button its look. The clone is parented under the
    /// panel at local (x, 0, 0), and the template's scale is copied after SetParent because
    /// reparenting keeps world scale and can change the local one.
    /// </summary>
    private ButtonAction CreateActionButton(SkillType skill, int x)
    {
        ButtonAction button = Instantiate<ButtonAction>(buttonCharge);
        button.transform.SetParent(this.transform);
        button.transform.localPosition = new Vector3(x, 0, 0);
        button.transform.localScale = buttonCharge.transform.localScale;
        button.Init(skill);
        return button;
    }

    /// <summary>
    /// Tutorial variant with the same role-based visibility as Show. Only the button whose skill
    /// equals the argument is enabled, whether or not the player could use it. ShowOnly runs last
    /// here, while Show calls it first.
    /// </summary>
    public void ShowWithTargetButtonEnabled(SkillType skill)
    {
        buttonCharge.Enable(buttonCharge.GetSkillType() == skill);

        Player me = GameManager.getInstance().GetMe();
        List<ButtonAction> showedButtons = offenseButtons;
        List<ButtonAction> hidedButtons = defenseButtons;
        if (me != GameManager.getInstance().GetOffensePlayer())
        {
            showedButtons = defenseButtons;
            hidedButtons = offenseButtons;
        }

        foreach (ButtonAction button in hidedButtons)
        {
            button.gameObject.SetActive(false);
        }

        foreach (ButtonAction button in showedButtons)
        {
            button.gameObject.SetActive(true);
            button.Enable(button.GetSkillType() == skill);
        }

        ShowOnly();
    }
}
