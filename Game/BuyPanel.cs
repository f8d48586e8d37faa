using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store: chests (ChestBuyPackage, bought through ChestInfoPanel), coin packages paid in gems,
/// gem packages paid through the platform's billing, and skill cards paid in coins. The replies
/// come back from SFX to OpenChest, ShowCoinsEffect and ShowGemsEffect, or to the card reward.
/// </summary>
public class BuyPanel : FullScreenPanel
{
	private const int CARDS_PER_PURCHASE = 10;

	public ChestRewardPanel chestRewardPanel;
	// One label per package, in the order of the server's package lists.
	public Text[] textCoinPackages;
	public Text[] textGemPackages;
	public Text textEffect;

	public new void Show()
	{
		base.Show();
		textEffect.gameObject.SetActive(false);

		int[] coinPackages = AppManager.getInstance().GetCoinPackages();
		int[] coinPackageCosts = AppManager.getInstance().GetCoinPackageCosts();
		for (int i = 0; i < textCoinPackages.Length && i < coinPackages.Length; i++)
		{
			textCoinPackages[i].text = coinPackages[i] + " Coins: " + coinPackageCosts[i] + " Gems";
		}

		int[] gemPackages = AppManager.getInstance().GetGemPackages();
		for (int i = 0; i < textGemPackages.Length && i < gemPackages.Length; i++)
		{
			textGemPackages[i].text = gemPackages[i] + " Gems";
		}
	}

	/// <summary>
	/// packageId is the package's index in the coin package lists.
	/// </summary>
	public void ClickedBuyCoin(int packageId)
	{
		SoundManager.getInstance().PlayClick();
		SFX.getInstance().SendBuyCoinRequest(packageId);
	}

	/// <summary>
	/// The platform's store takes the payment and hands back a receipt, which the server checks with
	/// the platform's billing before it grants the gems.
	/// </summary>
	public void ClickedBuyGem(int index)
	{
		SoundManager.getInstance().PlayClick();
		string packageId = "gems" + AppManager.getInstance().GetGemPackages()[index];
		SFX.getInstance().SendBuyGemRequest(PurchasePlatform.ANDROID, packageId, packageId + ";" + SystemInfo.deviceUniqueIdentifier);
	}

	public void ClickedBuyCard(SkillType skillType)
	{
		SoundManager.getInstance().PlayClick();
		SFX.getInstance().SendBuyCardRequest(skillType, CARDS_PER_PURCHASE);
	}

	/// <summary>
	/// A chest bought here is revealed like a chest from a slot.
	/// </summary>
	public void OpenChest(ChestType chestType, string chestKeys, int coins, int gems, string skillRewards)
	{
		SoundManager.getInstance().PlayGemsSpent();
		chestRewardPanel.ShowRewards(chestType, chestKeys, coins, gems, skillRewards);
	}

	public void ShowCoinsEffect(int packageId, int coins)
	{
		SoundManager.getInstance().PlayHappy();
		ShowEffect("+" + coins + " Coins");
	}

	public void ShowGemsEffect(string packageId, int gems)
	{
		SoundManager.getInstance().PlayHappy();
		ShowEffect("+" + gems + " Gems");
	}

	private void ShowEffect(string text)
	{
		textEffect.text = text;
		textEffect.gameObject.SetActive(true);
		textEffect.transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.OutBack).From();
	}

	public void Clicked()
	{
		Hide();
	}
}
