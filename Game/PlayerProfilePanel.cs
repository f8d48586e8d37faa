/*
 * Profile screen. Show copies every stat from the PlayerProfile singleton into text fields and
 * sets the arena badge. The name field writes back to the profile once it has been cleaned. The
 * arena button plays a click and opens the arena list panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PlayerProfilePanel : FullScreenPanel
{
    public Text textWins;
    public Text textWinStreak;
    public Text textTrophies;
    public Text textHP;
    public Text textLevel;
    public Text textFavoriteSkill;
    public Text textHighestBattlePoint;
    public ArenaBadge arenaBadge;

    public ArenaInfoPanel arenaInfoPanel;

    public InputField inputFieldName;

    public void Show()
    {
        base.Show();

        inputFieldName.text = PlayerProfile.getInstance().GetName();
        textWins.text = PlayerProfile.getInstance().GetWins().ToString();
        textWinStreak.text = PlayerProfile.getInstance().GetWinStreak().ToString();
        textTrophies.text = PlayerProfile.getInstance().GetTrophies().ToString();
        textHP.text = PlayerProfile.getInstance().GetHP().ToString();
        textLevel.text = PlayerProfile.getInstance().GetLevel().ToString();
        textFavoriteSkill.text = PlayerProfile.getInstance().GetFavoriteSkill();
        textHighestBattlePoint.text = PlayerProfile.getInstance().GetHighestBattlePoint().ToString();

        // The badge is rebuilt on every Show, so it follows arena changes made since the last time
        // the panel was opened.
        arenaBadge.Init(PlayerProfile.getInstance().GetArena());
    }

    public void OnNameChangeStart()
    {
        SoundManager.getInstance().PlayClick();
    }

    /// <summary>
    /// An empty field is ignored, so the stored name is kept. Otherwise commas, semicolons and
    /// pipes each become a space. For example, "a,b|c" is stored as "a b c".
    /// </summary>
    public void OnNameChanged()
    {
        string name = inputFieldName.text;
        if (name.Length > 0)
        {
            name = name.Replace(',', ' ');
            name = name.Replace(';', ' ');
            name = name.Replace('|', ' ');
            PlayerProfile.getInstance().SetPlayerName(name);
            // Writes the cleaned name back into the field, so what the player sees matches what
            // the profile stored.
            inputFieldName.text = name;
        }
    }

    public void ClickedArena()
    {
        SoundManager.getInstance().PlayClick();
        arenaInfoPanel.Show();
    }
}
