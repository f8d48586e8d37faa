/*
 * Offers colour buttons for one dragon part and locks those whose colour bundle is not loaded or
 * whose level is not reached. A chosen colour is written into the part's profile skin string, then
 * that part is redrawn and OnClick is raised.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinColorSelector : SkinSelector 
{
	public delegate void OnClickEvent(SkinType skinType, string newSkin);
	public event OnClickEvent OnClick;

	SkinButton[] buttons;



	void Start()
	{
		// Buttons are taken in hierarchy order, which sets the level each one needs; they are
		// collected before Hide deactivates the object.
		buttons = GetComponentsInChildren<SkinButton>();
		Hide ();
	}

	// Show.
	public void Show(SkinType type)
	{		
		Show ();

		skinType = type;

		// The first button is always unlocked. Button i needs its colour bundle loaded and a
		// player level above i, e.g. at level 3 buttons 1 and 2 can unlock but button 3 cannot.
		buttons [0].Activate (true);
		for (int i = 1; i < buttons.Length; i++) {
			DragonColor color = buttons [i].color;
			bool hasColor = AssetBundleLoader.getInstance ().dragonBundles.ContainsKey (color);
			bool hasLevel = PlayerProfile.getInstance().GetLevel() > i;
			buttons [i].Activate(hasColor && hasLevel);
		}

		Refresh ();
	}



	// Clicked Skin button.
	public void ClickedSkin(SkinButton skinButton)
	{
		SoundManager.getInstance().PlayClick();

		if (skinButton.IsEnabled())
		{
			// Update it on profile.
			string[] skinInfo = PlayerProfile.getInstance().GetSkin(skinType).Split(';');

			// Keeps the variant index and swaps only the colour, e.g. "2;" plus the old colour
			// becomes "2;" plus the clicked colour.
			PlayerProfile.getInstance().SetSkin (skinType, skinInfo[0] + ";" + skinButton.color);

			switch (skinType) {
			case SkinType.HEAD: dragonSkin.ShowHead(PlayerProfile.getInstance().GetSkin(skinType)); break;
			case SkinType.NECK: dragonSkin.ShowNeck(PlayerProfile.getInstance().GetSkin(skinType)); break;
			case SkinType.BODY: dragonSkin.ShowBody(PlayerProfile.getInstance().GetSkin(skinType)); break;
			case SkinType.TAIL: dragonSkin.ShowTail(PlayerProfile.getInstance().GetSkin(skinType)); break;
			}

			if (OnClick != null) {
				OnClick(skinType, skinInfo[0] + ";" + skinButton.color);
			}

			Refresh ();
		} 
		else {
			NotifyMessage.getInstance().Show(NotifyMessage.MESSAGE_HIGHER_LEVEL, false);
		}
	}


	void Refresh()
	{
		string[] skinInfo = PlayerProfile.getInstance().GetSkin(skinType).Split(';');

		// Highlights every button whose colour equals the part's current colour.
		DragonColor color = Util.ParseEnum<DragonColor>(skinInfo[1]);
		for (int i=0; i<buttons.Length; i++) {
			buttons[i].Selected(buttons[i].color == color);
		}
	}
}
