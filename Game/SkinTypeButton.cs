/*
 * Represents one model variant of a dragon part in the type selector. Show records the part,
 * treats cost 0 as unlocked and colours the cost by whether the player's gems cover it. Clicks
 * raise OnClick with typeIndex, and ClickedBuy sends the part and index to SFX's SendBuySkinType.
 */
using UnityEngine;
using UnityEngine.UI;


// Skin Type Button
public class SkinTypeButton : MonoBehaviour 
{
	public delegate void OnClickEvent(int typeIndex);
	public event OnClickEvent OnClick;

	public int typeIndex;	// skin index
	public Image imageSelected;
	public Button buttonBuy;
	public Text textCost;


	SkinType skinType;
	bool isUnlocked;


	// Highlight selection.
	public void Selected(bool select)
	{
		imageSelected.enabled = select;
	}

	public void Show(SkinType skinType, int cost)
	{
		gameObject.SetActive (true);
		// Stored for ClickedBuy, which needs the part along with typeIndex.
		this.skinType = skinType;

		if (cost == 0) {
			isUnlocked = true;
		} else {
			isUnlocked = false;
		}

		textCost.text = cost.ToString ();

		if (PlayerProfile.getInstance ().GetGems () >= cost) {
			textCost.color = Color.white;
			buttonBuy.interactable = true;
		} else {
			textCost.color = Color.red;
			buttonBuy.interactable = false;
		}
		
		// The buy button starts hidden; ShowBuyButton reveals it only for a locked variant.
		buttonBuy.gameObject.SetActive (false);
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}

	// Clicked skintype.
	public void ClickedSkinType()
	{
		SoundManager.getInstance ().PlayClick ();

		if (OnClick != null) {
			OnClick (typeIndex);
		}
	}

	// Display buy button.
	public void ShowBuyButton(bool show)
	{
		if (!isUnlocked) {
			buttonBuy.gameObject.SetActive (show);
		}
	}

	public bool IsUnlocked()
	{
		return isUnlocked;
	}

	// Purchase skin.
	public void ClickedBuy()
	{
		SoundManager.getInstance ().PlayClick ();

		SFX.getInstance ().SendBuySkinType (skinType, typeIndex);
	}
}
