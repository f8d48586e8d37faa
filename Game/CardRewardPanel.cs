/*
 * Opens a full-screen panel and shows a reward card half a second later. Hide clears the card
 * before closing, so the next Show starts from a reset card.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardRewardPanel : FullScreenPanel
{
    public RewardCard card;

    private SkillType skillType;
    private int amount;

    public void Show(SkillType skillType, int amount)
    {
        // The panel opens first. The skill and amount are stored in fields because Invoke can only
        // call a method with no parameters, and ShowCard reads them after the delay.
        Show();
        this.skillType = skillType;
        this.amount = amount;
        Invoke("ShowCard", 0.5f);
    }

    private void ShowCard()
    {
        SoundManager.getInstance().PlayStarGain();
        card.Init(skillType, amount);
        card.ShowAndFocus();
    }

    public void Clicked()
    {
        Hide();
    }

    public void Hide()
    {
        // Resets the card before the base hide.
        card.Reset();
        base.Hide();
    }
}
