/*
 * Represents one dragon effect in the effect selector. Show sets its cost, treating a cost of 0 as
 * unlocked, and shows whether the player's gems cover it. Clicks raise OnClick with typeIndex, and
 * a purchase request goes to SFX's SendBuySkinEffect.
 */
using UnityEngine;
using UnityEngine.UI;


// Skin Effect Button
public class SkinEffectButton : MonoBehaviour 
{
	public delegate void OnClickEvent(int typeIndex);
	public event OnClickEvent OnClick;

	public int typeIndex;		// skin index
	public Image imageSelected;
	public Button buttonBuy;
	public Text textCost;

	bool isUnlocked;


	// Highlight selection.
	public void Selected(bool select)
	{
		imageSelected.enabled = select;
	}

	public void Show(int cost)
	{
		gameObject.SetActive (true);

		if (cost == 0) {
			isUnlocked = true;
		} else {
			isUnlocked = false;
		}

		textCost.text = cost.ToString ();

		// The buy button is interactable only if the gems reach the cost. It stays hidden until
		// ShowBuyButton reveals it for a locked effect.
		if (PlayerProfile.getInstance ().GetGems () >= cost) {
			textCost.color = Color.white;
			buttonBuy.interactable = true;
		} else {
			textCost.color = Color.red;
			buttonBuy.interactable = false;
		}

		buttonBuy.gameObject.SetActive (false);
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}

	// Clicked effect.
	public void ClickedEffect()
	{
		SoundManager.getInstance ().PlayClick ();

		if (OnClick != null) {
			OnClick (typeIndex);
		}
	}

	// Display buy button.
	public void ShowBuyButton(bool show)
	{
		// Unlocked effects never show the buy button.
		if (!isUnlocked) {
			buttonBuy.gameObject.SetActive(show);
		}
	}

	public bool IsUnlocked()
	{
		return isUnlocked;
	}

	// Purchase skin effect.
	public void ClickedBuy()
	{
		SoundManager.getInstance ().PlayClick ();

		SFX.getInstance ().SendBuySkinEffect (typeIndex);
	}
}
