using UnityEngine;

/// <summary>
/// Chooses the type of the selected part (which head, neck or tail), over its SkinTypeButtons. Type 0
/// is free; another type is bought with gems once and is then in the profile's skin type unlocks.
/// </summary>
public class SkinTypeSelector : SkinSelector
{
	public delegate void OnClickEvent(SkinType skinType, string newSkin);
	public event OnClickEvent OnClick;

	private const int COST = 50;
	// Number of types per part in SkinType order (HEAD, BODY, NECK, TAIL, EFFECT), as DragonSkin
	// shows them. The body has a single type, so it offers no choice.
	static readonly int[] TYPE_COUNTS = { 3, 0, 3, 2, 0 };

	SkinTypeButton[] buttons;

	void Start()
	{
		// Buttons are taken in child order; button i shows type i.
		buttons = GetComponentsInChildren<SkinTypeButton>();
		foreach (SkinTypeButton button in buttons) {
			// Like the effect buttons: a click shows the buy button on this type only and previews
			// the type, which is saved only if it is unlocked.
			button.OnClick += delegate(int typeIndex) {
				foreach (SkinTypeButton b in buttons) {
					b.ShowBuyButton(false);
				}
				button.ShowBuyButton(true);

				// The colour is kept and only the type index is replaced.
				string newSkin = typeIndex + ";" + PlayerProfile.getInstance().GetSkin(skinType).Split(';')[1];
				if (button.IsUnlocked()) {
					ClickedSkin(newSkin);
				}
				ShowOnDragon(newSkin);
			};
		}
		Hide ();
	}

	// A new skin type was unlocked.
	public void SkinTypeUnlocked()
	{
		SoundManager.getInstance ().PlayHappy ();
		Show (skinType);
	}

	// Show.
	public void Show(SkinType type)
	{
		Show ();

		skinType = type;

		// Unlocks are ';'-separated "SkinType,typeIndex" entries, for example "HEAD,1;TAIL,1".
		string[] unlocks = PlayerProfile.getInstance ().GetSkinTypeUnlock ().Split (';');
		foreach (SkinTypeButton button in buttons) {
			if (button.typeIndex < TYPE_COUNTS[(int)type]) {
				bool unlocked = button.typeIndex == 0 || System.Array.IndexOf (unlocks, type + "," + button.typeIndex) >= 0;
				button.Show (type, unlocked ? 0 : COST);
			} else {
				button.Hide ();
			}
		}

		Refresh ();
	}

	void ClickedSkin(string newSkin)
	{
		PlayerProfile.getInstance ().SetSkin (skinType, newSkin);

		if (OnClick != null) {
			OnClick (skinType, newSkin);
		}

		Refresh ();
	}

	void ShowOnDragon(string skin)
	{
		switch (skinType) {
		case SkinType.HEAD: dragonSkin.ShowHead(skin); break;
		case SkinType.NECK: dragonSkin.ShowNeck(skin); break;
		case SkinType.TAIL: dragonSkin.ShowTail(skin); break;
		}
	}

	void Refresh()
	{
		int index = int.Parse (PlayerProfile.getInstance ().GetSkin (skinType).Split (';')[0]);
		foreach (SkinTypeButton button in buttons) {
			button.Selected (button.typeIndex == index);
		}
	}
}
