/*
 * Displays one colour choice: Activate shows the button and gives it a locked or unlocked look and
 * state, and IsEnabled reports that state to the colour selector.
 */
using UnityEngine;
using UnityEngine.UI;

// Skin Button
public class SkinButton : MonoBehaviour 
{
	public DragonColor color;
	public Image image;
	public Image imageSelected;
	public Image imageLock;


	bool isUnlocked;


	// Selected highlight button.
	public void Selected(bool select)
	{
		imageSelected.enabled = select;
	}

	// Activate Skin button.
	public void Activate(bool unlocked)
	{
		gameObject.SetActive (true);

		// Unlocked gives the image full alpha, hides the lock and shows the first child Text;
		// locked dims the image to 0.3 alpha, shows the lock and hides that text.
		if (unlocked) {
			isUnlocked = true;
			if (image != null) {
				image.color = new Color (image.color.r, image.color.g, image.color.b, 1);
			}
			imageLock.gameObject.SetActive (false);

			if (GetComponentInChildren<Text> () != null) {
				GetComponentInChildren<Text> ().enabled = true;
			}
		} 
		else {
			isUnlocked = false;

			if (image != null) {
				image.color = new Color (image.color.r, image.color.g, image.color.b, 0.3f);
			}
			imageLock.gameObject.SetActive (true);
			
			if (GetComponentInChildren<Text> () != null) {
				GetComponentInChildren<Text> ().enabled = false;
			}
		}
	}

	// Hide Skin Button.
	public void Hide()
	{
		gameObject.SetActive (false);
	}


    public bool IsEnabled()
    {
        return isUnlocked;
    }
}
