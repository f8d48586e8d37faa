// Stand-in for Unity's engine: UnityEngine.Audio mixer (exposed float parameters and snapshots, no sound).
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> values = new Dictionary<string, float>();
		readonly Dictionary<string, float> defaults = new Dictionary<string, float>();
		/// <summary>The name of the snapshot last transitioned to (stand-in readout).</summary>
		public string currentSnapshot = "";

		public AudioMixer(string name) { this.name = name; }

		/// <summary>Host side: declares an exposed parameter and its snapshot value (ClearFloat returns to it).</summary>
		public void AddParameter(string name, float defaultValue) { defaults[name] = defaultValue; }

		public bool SetFloat(string name, float value) { values[name] = value; return true; }
		public bool GetFloat(string name, out float value)
		{
			if (values.TryGetValue(name, out value)) return true;
			return defaults.TryGetValue(name, out value);
		}
		public bool ClearFloat(string name) { return values.Remove(name) || defaults.ContainsKey(name); }
	}

	public class AudioMixerSnapshot : Object
	{
		readonly AudioMixer mixer;
		public AudioMixerSnapshot(AudioMixer mixer, string name)
		{
			this.mixer = mixer;
			this.name = name;
		}
		public void TransitionTo(float timeToReach) { mixer.currentSnapshot = name; }
	}
}
