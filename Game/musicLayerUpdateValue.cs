/*
 * Keeps the attached slider showing the mixer parameter named after this GameObject, except while
 * that parameter is the selected track; a name the mixer does not expose leaves the slider
 * unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

[System.Serializable]
public class musicLayerUpdateValue : MonoBehaviour
{
	public mixerControl mixerController;
	public AudioMixer mixer;
	public Slider slider;

	public void Start()
	{
		mixer = mixerController.mixer;
		slider = GetComponent<Slider>();
	}

	void Update()
	{
		
		if(mixerController.selectedTrack != name)
		{
			float value;
			if (mixer.GetFloat(name, out value))
				slider.value = value;
		}
		
	}

	void Main(){}
}
