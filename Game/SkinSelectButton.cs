using UnityEngine;
using UnityEngine.UI;

// Skin Select Button
public class SkinSelectButton : MonoBehaviour 
{
	public SkinType skinType;	// Select skin type
	public Image imageSelected;


	// Highlight skintype.
	public void Highlight(bool highlight)
	{
		// CustomizePanel clears every highlight before setting one, so only one shows.
		imageSelected.enabled = highlight;
	}
}
