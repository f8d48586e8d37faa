/*
 * A lazily found scene singleton that keeps one sound volume in PlayerPrefs and sets it on every
 * AudioSource attached to its own GameObject. Start applies the stored value. SetVolume stores a
 * new value, applies it, then passes it to a SoundManagerMain if the scene has one. Each Play
 * method starts its own assigned source.
 */
using UnityEngine;

/// <summary>
/// Plays the interface sounds, one AudioSource each, at the sound volume kept in PlayerPrefs.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public const float VOLUME_DEFAULT = 1f;
	private const string PREF_VOLUME = "SOUND_VOLUME";

	private static SoundManager instance;

	public AudioSource audioClick;
	public AudioSource audioWoosh;
	public AudioSource audioWindowSlideIn;
	public AudioSource audioWindowSlideOut;
	public AudioSource audioStarGain;
	public AudioSource audioStomp;
	public AudioSource audioTap;
	public AudioSource audioUpgradeCard;
	public AudioSource audioGemsSpent;
	public AudioSource audioHappy;
	public AudioSource audioHardButton;

	public static SoundManager getInstance()
	{
		if (instance == null)
		{
			Object[] objs = FindObjectsOfType(typeof(SoundManager));
			// If several exist, the first one found is cached and later calls keep using it, since
			// only a null cache triggers the search.
			if (objs.Length > 1) Debug.Log("More than one instance of SoundManager was created");
			instance = (SoundManager)objs[0];
		}
		return instance;
	}

	void Start()
	{
		ApplyVolume(getVolume());
	}

	public float getVolume()
	{
		// Until SetVolume has been called the key is absent, so sounds start at full volume 1.
		return PlayerPrefs.GetFloat(PREF_VOLUME, VOLUME_DEFAULT);
	}

	/// <summary>
	/// Stores the volume and applies it here and to SoundManagerMain's sources.
	/// </summary>
	public void SetVolume(float volume)
	{
		PlayerPrefs.SetFloat(PREF_VOLUME, volume);
		ApplyVolume(volume);
		SoundManagerMain soundManagerMain = (SoundManagerMain)FindObjectOfType(typeof(SoundManagerMain));
		if (soundManagerMain != null) soundManagerMain.InitVolume(volume);
	}

	private void ApplyVolume(float volume)
	{
		// Only sources on this GameObject are covered; a field assigned a source from another
		// object keeps its own volume.
		foreach (AudioSource source in GetComponents<AudioSource>())
		{
			source.volume = volume;
		}
	}

	public void PlayClick()
	{
		audioClick.Play();
	}

	public void PlayWoosh()
	{
		audioWoosh.Play();
	}

	public void PlayWindowSlideIn()
	{
		audioWindowSlideIn.Play();
	}

	public void PlayWindowSlideOut()
	{
		audioWindowSlideOut.Play();
	}

	public void PlayStarGain()
	{
		audioStarGain.Play();
	}

	public void PlayStomp()
	{
		audioStomp.Play();
	}

	public void PlayTap()
	{
		audioTap.Play();
	}

	public void PlayUpgradeCard()
	{
		audioUpgradeCard.Play();
	}

	public void PlayGemsSpent()
	{
		audioGemsSpent.Play();
	}

	public void PlayHappy()
	{
		audioHappy.Play();
	}

	public void PlayHardButton()
	{
		audioHardButton.Play();
	}
}
