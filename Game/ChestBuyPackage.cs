using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A chest for sale in BuyPanel. Its click opens ChestInfoPanel, whose Buy Now sends the purchase
/// for GetCost gems.
/// </summary>
public class ChestBuyPackage : MonoBehaviour
{
	public ChestType chestType;
	public ChestInfoPanel chestInfoPanel;
	public Text textCost;

	void OnEnable()
	{
		textCost.text = GetCost().ToString();
	}

	/// <summary>
	/// The price the server sent at login under the ChestType name, for example "RARE".
	/// </summary>
	public int GetCost()
	{
		return AppManager.getInstance().GetChestCoinCost(chestType);
	}

	public void Clicked()
	{
		SoundManagerMain.getInstance().PlayClickChest();
		chestInfoPanel.ShowRewardInfo(this);
	}
}
