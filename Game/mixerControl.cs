/*
 * Lets UI write exposed AudioMixer parameters: SetSelectedTrack picks the parameter name and
 * SetVolume writes to it. A write is refused when the name is "None", or while newTrack is still
 * true after a track change, until the next Update clears it. SwitchToSnapshot blends to a
 * snapshot by array index over 0.2 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

[System.Serializable]
public class mixerControl : MonoBehaviour
{
	public AudioMixer mixer;
	public string selectedTrack="Master";

	public AudioMixerSnapshot[] snapshots;

	public bool newTrack;

	private float snapshotTransitionSpeed=0.2F;

    void Update()
    {
        if (newTrack == true)
            newTrack = false;
    }

    public void SetSelectedTrack(string value)
    {
		selectedTrack = value;
		newTrack = true;
	}

	public void SetVolume(float value)
	{
		if (selectedTrack != "None" && newTrack == false) // Do not allow user to change certain tracks
            mixer.SetFloat(selectedTrack, value);
	}

	public void SwitchToSnapshot(int id)
	{ 
		Debug.Log("Transition to Snapshot ID#" + id + " (Speed: " + snapshotTransitionSpeed + ")");
		snapshots[id].TransitionTo(snapshotTransitionSpeed);
	}

	public void ResetValue(string track)
	{
		mixer.ClearFloat(track);
	}

	void Main(){}
}
