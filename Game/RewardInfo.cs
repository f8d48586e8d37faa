/*
 * Fills the reward panel's texts with the coin, gem and card amounts and the chest name, e.g.
 * ChestType.RARE shows "RARE CHEST".
 */
using UnityEngine;
using UnityEngine.UI;


// Reward Info
public class RewardInfo : MonoBehaviour 
{
	public Text textAmountCoin;
	public Text textAmountGem;
	public Text textAmountCard;
	public Text textName;


	// Init
	public void Init(ChestType chestType, int coin, int gem, int card)
	{
		textAmountCoin.text = coin.ToString ();
		textAmountGem.text = gem.ToString ();
		textAmountCard.text = card.ToString ();
		textName.text = chestType.ToString () + " CHEST";
	}
}
