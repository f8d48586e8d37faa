/*
 * Lists effect buttons, pricing the first as free and the rest at 75 gems unless the profile's
 * ';'-separated unlock list names them. A clicked unlocked effect is stored as the player's
 * choice. Any click previews the effect on the dragon, even a locked one, whose buy button is then
 * shown.
 */
using UnityEngine;


public class SkinEffectSelector : SkinSelector 
{
	public delegate void OnClickEvent(int index);
	public event OnClickEvent OnClick;

	SkinEffectButton[] buttons;



	void Start()
	{
		// get all children
		buttons= GetComponentsInChildren<SkinEffectButton>();
		foreach (SkinEffectButton button in buttons) {
			// Each click hides every buy button, then offers only the clicked one's. Only unlocked
			// effects reach ClickedSkin, but all are previewed.
			button.OnClick += delegate(int typeIndex) {
				foreach(SkinEffectButton b in buttons) {
					b.ShowBuyButton(false);
				}
				button.ShowBuyButton(true);

				if (button.IsUnlocked()) {
					ClickedSkin (typeIndex);
				}
				dragonSkin.ShowEffect(typeIndex);
			};
		}
		Hide ();
	}



	// A new skin effect was unlocked.
	public void SkinEffectUnlocked()
	{
		SoundManager.getInstance ().PlayHappy ();
		Show ();
	}

	// Show.
	public new void Show()
	{
		base.Show ();
	
		for (int i=0; i<buttons.Length; i++) {
			if (i == 0) {
				buttons [i].Show (0);
			} else {
				buttons [i].Show (75);
			}
		}

        // show unlocked skins
		if (PlayerProfile.getInstance ().GetSkinEffectUnlock ().Length > 0) {
			foreach (SkinEffectButton button in buttons) {
				string[] effectUnlocks = PlayerProfile.getInstance ().GetSkinEffectUnlock ().Split (';');
				foreach (string effectUnlock in effectUnlocks) {
					if (int.Parse (effectUnlock) == button.typeIndex) {
						button.Show (0);
						break;
					}
				}
			}
		}

		Refresh ();
	}



	// Clicked Skin button.
	public void ClickedSkin(int index)
	{
		SoundManager.getInstance ().PlayClick ();

		// OnClick fires before the profile is updated, so listeners still read the previous effect
		// there.
		if (OnClick != null) {
			OnClick (index);
		}

		PlayerProfile.getInstance ().SetSkinEffect (index);

		Refresh ();
	}

	void Refresh()
	{
		int index = PlayerProfile.getInstance ().GetSkinEffect ();
		foreach (SkinEffectButton button in buttons) {
			button.Selected (index == button.typeIndex);
		}
	}
}
