/*
 * Runs the dragon customisation panel. Show slides the five part buttons in, initialises the
 * colour, type and effect selectors, disables the camera's rotate component and lets swipes orbit
 * the camera around the dragon. Clicking a part button opens the colour and type selectors for
 * that part, while the effect button opens only the effect selector. ClickedOkay calls Hide, which
 * undoes each step of Show, resumes the camera and raises OnHide, and then the dragon is redrawn
 * from the profile.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class CustomizePanel : MonoBehaviour 
{
	/// <summary>
	/// Raised at the end of Hide, after the camera rotation has been re-enabled.
	/// </summary>
	public delegate void OnHideEvent();
	public event OnHideEvent OnHide;

	static float ANIMATION_TIME_SHOW = 0.3f;
	static float ANIMATION_TIME_HIDE = 0.3f;
	/// <summary>
	/// Horizontal slide of the part buttons in local units; Show adds it and Hide subtracts it.
	/// </summary>
	static int ANIMATION_DISTANCE = 290;


	public DragonSkin dragonSkin;

	public SkinSelectButton buttonNeck;
	public SkinSelectButton buttonBody;
	public SkinSelectButton buttonHead;
	public SkinSelectButton buttonTail;
	public SkinSelectButton buttonEffect;
	public SkinColorSelector skinColorSelector;
	public SkinTypeSelector skinTypeSelector;
	public SkinEffectSelector skinEffectSelector;
	public Button buttonOkay;
	public GameObject dragonCamera;

	// The selector handlers Show adds, kept so that Hide can remove them again.
	SkinColorSelector.OnClickEvent skinColorSelectEvent;
	SkinTypeSelector.OnClickEvent skinTypeSelectEvent;
	SkinEffectSelector.OnClickEvent skinEffectSelectEvent;


	// Show Panel.
	public void Show()
	{
		SoundManager.getInstance ().PlayWindowSlideIn ();
		gameObject.SetActive (true);
		buttonOkay.gameObject.SetActive (true);


		UnHighlightAll ();
		EnableButtons (true);
		// Each slide target is taken from the button's position at call time. A Show/Hide pair
		// brings the buttons back to their start only when each slide finishes before the next
		// begins, e.g. x 10 goes to 300 and then back to 10.
		buttonNeck.transform.DOLocalMoveX (buttonNeck.transform.localPosition.x + ANIMATION_DISTANCE, ANIMATION_TIME_SHOW);
		buttonBody.transform.DOLocalMoveX (buttonBody.transform.localPosition.x + ANIMATION_DISTANCE, ANIMATION_TIME_SHOW);
		buttonHead.transform.DOLocalMoveX (buttonHead.transform.localPosition.x + ANIMATION_DISTANCE, ANIMATION_TIME_SHOW);
		buttonTail.transform.DOLocalMoveX (buttonTail.transform.localPosition.x + ANIMATION_DISTANCE, ANIMATION_TIME_SHOW);
		buttonEffect.transform.DOLocalMoveX (buttonEffect.transform.localPosition.x + ANIMATION_DISTANCE, ANIMATION_TIME_SHOW);

		// New delegate instances are made on each Show and kept in the fields, because Hide can
		// only unsubscribe the exact instances that were added.
		skinColorSelectEvent = delegate(SkinType skinType, string newSkin) {
		};

		skinTypeSelectEvent = delegate(SkinType skinType, string newSkin) {
		};

		skinEffectSelectEvent = delegate(int index) {
		};

		// init
		skinColorSelector.Init ();
		skinColorSelector.OnClick += skinColorSelectEvent;

		skinTypeSelector.Init ();
		skinTypeSelector.OnClick += skinTypeSelectEvent;

		skinEffectSelector.Init ();
		skinEffectSelector.OnClick += skinEffectSelectEvent;

		// Stop dragon camera
		MonoBehaviour monoBehaviour = dragonCamera.GetComponent("dragon_cameraRotate") as MonoBehaviour;
		monoBehaviour.enabled = false;

		// Subscribed here and removed in Hide, so swipes orbit the camera only while the panel is
		// open.
		IT_Gesture.onSwipingE += OnSwiping;
	}

	// Hide Panel.
	void Hide()
	{
		SoundManager.getInstance ().PlayWindowSlideOut ();

		// Handlers are removed first, so no swipe or selector click acts on the panel while it
		// closes.
		IT_Gesture.onSwipingE -= OnSwiping;
		skinColorSelector.OnClick -= skinColorSelectEvent;
		skinTypeSelector.OnClick -= skinTypeSelectEvent;
		skinEffectSelector.OnClick -= skinEffectSelectEvent;

		buttonOkay.gameObject.SetActive (false);
		EnableButtons (false);

		buttonNeck.transform.DOLocalMoveX (buttonNeck.transform.localPosition.x - ANIMATION_DISTANCE, ANIMATION_TIME_HIDE);
		buttonBody.transform.DOLocalMoveX (buttonBody.transform.localPosition.x - ANIMATION_DISTANCE, ANIMATION_TIME_HIDE);
		buttonHead.transform.DOLocalMoveX (buttonHead.transform.localPosition.x - ANIMATION_DISTANCE, ANIMATION_TIME_HIDE);
		buttonTail.transform.DOLocalMoveX (buttonTail.transform.localPosition.x - ANIMATION_DISTANCE, ANIMATION_TIME_HIDE);
		buttonEffect.transform.DOLocalMoveX (buttonEffect.transform.localPosition.x - ANIMATION_DISTANCE, ANIMATION_TIME_HIDE);

		skinColorSelector.Hide ();
		skinTypeSelector.Hide ();
		skinEffectSelector.Hide ();

		// Resume dragon camera
		MonoBehaviour monoBehaviour = dragonCamera.GetComponent("dragon_cameraRotate") as MonoBehaviour;
		monoBehaviour.enabled = true;

		if (OnHide != null) {
			OnHide ();
		}
	}

	void OnSwiping (SwipeInfo sw)
	{
		// The horizontal swipe distance is divided by 50 to give degrees. A 100 unit rightward
		// swipe turns the camera 2 degrees about the world up axis, through the point one unit
		// above the dragon.
		Vector2 d = sw.endPoint - sw.startPoint;
		float rot = d.x / 50;

		dragonCamera.transform.RotateAround (dragonSkin.transform.position + Vector3.up, Vector3.up, rot);
	}




	// Enable Buttons.
	void EnableButtons(bool enable)
	{
		// Toggles only the SkinSelectButton components' enabled flag, not their GameObjects.
		buttonNeck.enabled = enable;
		buttonBody.enabled = enable;
		buttonHead.enabled = enable;
		buttonTail.enabled = enable;
		buttonEffect.enabled = enable;
	}

	void UnHighlightAll()
	{
		buttonNeck.Highlight(false);
		buttonBody.Highlight(false);
		buttonHead.Highlight(false);
		buttonTail.Highlight(false);
		buttonEffect.Highlight(false);
	}

	// Clicked a skin type.
	public void ClickedSkinType(SkinSelectButton button)
	{
		SoundManager.getInstance ().PlayClick ();

		// Clearing all highlights first leaves exactly the clicked button highlighted.
		UnHighlightAll ();
		button.Highlight (true);

		// Both part selectors are pointed at the clicked button's skinType, and the effect
		// selector is closed so only one picker shows.
		skinColorSelector.Show (button.skinType);
		skinTypeSelector.Show (button.skinType);
		skinEffectSelector.Hide ();
	}

	// Clicked an effect.
	public void ClickedSkinEffect(SkinSelectButton button)
	{
		SoundManager.getInstance ().PlayClick ();

		UnHighlightAll ();
		button.Highlight (true);

		// The reverse of ClickedSkinType: the part selectors close and only the effect selector
		// opens.
		skinColorSelector.Hide ();
		skinTypeSelector.Hide ();
		skinEffectSelector.Show ();
	}

	// Clicked Okay.
	public void ClickedOkay()
	{
		SoundManager.getInstance ().PlayWindowSlideOut ();
		Hide ();
		// Runs after Hide, so OnHide listeners fire before the dragon is redrawn from the saved
		// profile.
		dragonSkin.RefreshAll ();
	}
}
