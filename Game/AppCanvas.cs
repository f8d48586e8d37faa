/*
 * Shows and hides a full-screen connecting overlay by fading its image, with the loading bar
 * optionally shown. OnShow is raised after the fade-in completes, and OnHide after the fade-out
 * completes and the image is deactivated. Awake keeps the first instance alive across scene loads
 * and destroys later copies. getInstance finds and caches an instance by searching the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AppCanvas : MonoBehaviour
{
	public Image imageConnecting;
	public LoadingBar loadingBar;

	private static readonly float ANIMATION_TIME_SHOW = 0.3f;
	private static readonly float ANIMATION_TIME_HIDE = 0.8f;
	
	private static AppCanvas instance;
	
	public delegate void OnShowEvent ();
	public delegate void OnHideEvent ();
	public event OnShowEvent OnShow;
	public event OnHideEvent OnHide;

	private static bool created = false;

	/// <summary>
	/// The search runs only until a result is cached, and it takes the first match found.
	/// </summary>
	public static AppCanvas getInstance() {
		if (instance == null) {
			Object[] instances = FindObjectsOfType (typeof(AppCanvas));
			if (instances.Length > 1) {
				Debug.Log("More than one instance of AppCanvas was created");
			}
			instance = (AppCanvas)instances[0];
		}
		return instance;
	}

	void Awake() {

		if (!created) {
			// Save this object from destruction
			DontDestroyOnLoad(this);

			created = true;
		} else {
			// Destroy progeny which were created while loading other scenes.
			// So there's only one copy of the Parent.
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// The image is activated before fading so that the 0.3 s fade-in is visible.
	/// </summary>
	public void ShowConnecting(bool showLoadingBar = false) {
		imageConnecting.gameObject.SetActive (true);
		imageConnecting.DOFade (1f, ANIMATION_TIME_SHOW).OnComplete (OnShown);
		if (showLoadingBar) {
			loadingBar.Show();
		} else {
			loadingBar.Hide();
		}
	}

	private void OnShown() {
		if (OnShow != null) {
			OnShow();
		}
	}

	public void HideConnecting() {
		// The image stays active through the 0.8 s fade and is switched off only in Disable, so
		// OnHide follows the end of the fade.
		imageConnecting.DOFade (0f, ANIMATION_TIME_HIDE).OnComplete (Disable);
		loadingBar.Hide ();
	}

	private void Disable() {
		imageConnecting.gameObject.SetActive (false);
		if (OnHide != null) {
			OnHide();
		}
	}

}
