/*
 * Base for the skin selectors: holds the dragon to redraw and the part being edited, and shows or
 * hides the selector by activating its object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

// Skin Selector
public class SkinSelector : MonoBehaviour 
{
	public DragonSkin dragonSkin;

    public static float ANIMATION_TIME_SHOW = 0.3f;
    public static float ANIMATION_TIME_HIDE = 0.2f;


	protected SkinType skinType;
	protected float posInitial;


	// Init.
	public void Init()
	{
		posInitial = transform.position.y;
	}
	
	public void Show()
	{
		gameObject.SetActive (true);
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
}
