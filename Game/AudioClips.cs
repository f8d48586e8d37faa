/*
 * Serializable data for one group of audio clips, holding play chance, volume and pitch settings,
 * with no behaviour of its own.
 */
using UnityEngine;

[System.Serializable]
public class AudioClips
{
	public string name;
    public AudioClip[] audioClips;
	public int chanceOfPlaying=100;
	public float volume=1.0F;
	public bool volumeBySpeed;
	public float minVolume=0.2F;
	public bool pitchBySpeed;
	public float minPitch=1.0F;
	public float maxPitch=1.0F;
}
