using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opened by TopBar once the profile has levelled up: the new level and the hp before and after.
/// </summary>
public class LevelUpPanel : FullScreenPanel
{
	public Text textLevel;
	public Text textHP;
	public Text textHPBonus;

	public void Show(LevelUpInfo levelUpInfo)
	{
		Show();
		SoundManagerMain.getInstance().PlayLevelUp();

		textLevel.text = PlayerProfile.getInstance().GetLevel().ToString();
		// levelUpInfo.hp is the hp before the level up, so the new hp is hp + hpBonus.
		textHP.text = (levelUpInfo.hp + levelUpInfo.hpBonus).ToString();
		textHPBonus.text = "+" + levelUpInfo.hpBonus;
	}

	public void Clicked()
	{
		Hide();
	}
}
