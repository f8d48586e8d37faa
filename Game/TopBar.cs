/*
 * Top bar showing the player's level, coins, gems and XP from the profile, which slides in and out
 * of view. Refresh animates the displayed counters toward the profile values, fills the XP bar and
 * shows a pending level-up once. Show calls Refresh before sliding back to the position recorded
 * in Start.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TopBar : MonoBehaviour
{
    public Text textCoins;
    public Text textGems;
    public Text textXp;
    public Text textLevel;
    public Image imageXP;
    public LevelUpPanel levelUpPanel;

    private Vector3 posInitial;
    private int currentCoins;
    private int currentGems;
    private int currentXp;

    private const float ANIMATION_TIME_SHOW = 0.5f;
    private const float ANIMATION_TIME_HIDE = 0.3f;
    private const float ANIMATION_TIME_TEXT = 0.5f;

    void Start()
    {
        posInitial = transform.localPosition;
        Refresh();
    }

    public void Show()
    {
        Refresh();
        transform.DOLocalMove(posInitial, ANIMATION_TIME_SHOW);
    }

    public void Hide()
    {
        // Moves 120 units up from the current y, with x and z set to 0.
        transform.DOLocalMove(new Vector3(0, transform.localPosition.y + 120), ANIMATION_TIME_HIDE);
    }

    public void Refresh()
    {
        textLevel.text = PlayerProfile.getInstance().GetLevel().ToString();
        // Counts from the last displayed value to the profile value over half a second, rewriting
        // the text on each tween step.
        DOTween.To(() => currentCoins, x => currentCoins = x, PlayerProfile.getInstance().GetCoins(), ANIMATION_TIME_TEXT).OnUpdate(() =>
        {
            textCoins.text = currentCoins.ToString();
        });

        DOTween.To(() => currentGems, x => currentGems = x, PlayerProfile.getInstance().GetGems(), ANIMATION_TIME_TEXT).OnUpdate(() =>
        {
            textGems.text = currentGems.ToString();
        });

        DOTween.To(() => currentXp, x => currentXp = x, PlayerProfile.getInstance().GetXP(), ANIMATION_TIME_TEXT).OnUpdate(() =>
        {
            textXp.text = currentXp.ToString() + "/" + PlayerProfile.getInstance().GetXPNext();
        });

        float progress = (float)PlayerProfile.getInstance().GetXP() / (float)PlayerProfile.getInstance().GetXPNext();

        float glowBarMod = 0;
        if (progress > 0 && progress < 1)
        {
            // Adds a small extra fill for partial progress: 30/100 XP gives 0.3 + 0.7/20 = 0.335.
            glowBarMod = (1.0f - progress)/ 20.0f;
        }
        imageXP.DOFillAmount(progress + glowBarMod, 1.0f);

        if (AppManager.getInstance().GetLevelUpInfo() != null)
        {
            levelUpPanel.Show(AppManager.getInstance().GetLevelUpInfo());
            // The info is cleared after it is shown, so a later Refresh does not show the same
            // level-up again.
            AppManager.getInstance().SetLevelUpInfo(null);
        }
    }
}
