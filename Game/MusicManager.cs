/*
 * Plays music at the volume stored in PlayerPrefs, 0.5 when none is saved, and saves any volume
 * set later so the next Start reuses it.
 */
using UnityEngine;

/// <summary>
/// Plays the background music at the music volume kept in PlayerPrefs.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public const float VOLUME_DEFAULT = 0.5f;
	private const string PREF_VOLUME = "MUSIC_VOLUME";

	private static MusicManager instance;

	public AudioSource music;

	/// <summary>
	/// Caches the first MusicManager found in the scene; extra ones are only logged.
	/// </summary>
	public static MusicManager getInstance()
	{
		if (instance == null)
		{
			Object[] objs = FindObjectsOfType(typeof(MusicManager));
			if (objs.Length > 1) Debug.Log("More than one instance of MusicManager was created");
			instance = (MusicManager)objs[0];
		}
		return instance;
	}

	void Start()
	{
		music.volume = getVolume();
		music.Play();
	}

	public float getVolume()
	{
		return PlayerPrefs.GetFloat(PREF_VOLUME, VOLUME_DEFAULT);
	}

	public void SetVolume(float volume)
	{
		PlayerPrefs.SetFloat(PREF_VOLUME, volume);
		music.volume = volume;
	}
}
