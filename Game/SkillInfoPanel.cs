using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One skill's level, cards and damage, with the upgrade button. The upgrade reply updates the
/// skill in the profile, and the panel redraws from the profile every frame while it is shown.
/// </summary>
public class SkillInfoPanel : FullScreenPanel
{
	public Image imageSkill;
	public Text textName;
	public Text textLevel;
	public Text textCards;
	public Text textDamage;
	public Text textCost;
	public Button buttonUpgrade;
	public Text textXPGain;

	private SkillType skillType;
	private bool shown;

	public void Show(SkillType skillType)
	{
		Show();
		shown = true;
		this.skillType = skillType;

		imageSkill.sprite = SpriteManager.getInstance().GetSprite(skillType).sprite;
		textName.text = Util.ToTitleCase(skillType.ToString().Replace('_', ' '));
		textXPGain.gameObject.SetActive(false);
		Refresh();
	}

	void Update()
	{
		if (shown)
		{
			Refresh();
		}
	}

	private void Refresh()
	{
		SkillInfo info = PlayerProfile.getInstance().GetSkillDict()[skillType];
		textLevel.text = "Level " + info.level;
		textCards.text = info.card + "/" + info.cardRequired;
		textDamage.text = info.damage.ToString();
		textCost.text = info.costRequired.ToString();
		// A locked skill or one short of cards cannot be upgraded; coins are checked by the server.
		buttonUpgrade.interactable = info.IsUnlocked() && info.card >= info.cardRequired;
	}

	public bool IsShown()
	{
		return shown;
	}

	public void ShowXPGainEffect(int xp)
	{
		textXPGain.text = "+" + xp + " XP";
		textXPGain.gameObject.SetActive(true);
		textXPGain.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutBack).From();
	}

	public void ClickedUpgrade()
	{
		SoundManager.getInstance().PlayClick();

		SkillInfo info = PlayerProfile.getInstance().GetSkillDict()[skillType];
		if (!info.IsUnlocked())
		{
			NotifyMessage.getInstance().Show(NotifyMessage.MESSAGE_HIGHER_LEVEL, false);
		}
		else if (info.card < info.cardRequired)
		{
			NotifyMessage.getInstance().Show("Not enough cards to upgrade.", false);
		}
		else
		{
			SFX.getInstance().SendUpgradeSkill(skillType);
		}
	}

	public void Clicked()
	{
		Hide();
	}

	public new void Hide()
	{
		shown = false;
		base.Hide();
	}
}
