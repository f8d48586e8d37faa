// Stand-in for Unity's engine: Animator, audio source/clip, colliders with trigger messages, AssetBundle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string layer, state;
		/// <summary>The state's name, or "Layer Name.State Name".</summary>
		public bool IsName(string name) { return name == state || name == layer + "." + state; }
	}

	/// <summary>Keeps its parameters and each layer's current state. A trigger moves its layer (layer 0 unless the
	/// layer was added with that trigger) to a state named after the trigger, which goes back to the layer's entry
	/// state after clipLength seconds.</summary>
	public class Animator : Behaviour
	{
		[Serializable] internal class Layer { public string name, entry, state; public float weight, time; public List<string> triggers = new List<string>(); }

		[SerializeField] List<Layer> layers = new List<Layer> { new Layer { name = "Base Layer", entry = "Idle", state = "Idle", weight = 1 } };
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		const float clipLength = 1f;

		/// <summary>Host side: adds layer number layerCount with its entry state and the triggers that drive it.</summary>
		public int AddLayer(string name, string entryState, params string[] triggers)
		{
			Layer l = new Layer { name = name, entry = entryState, state = entryState };
			l.triggers.AddRange(triggers);
			layers.Add(l);
			return layers.Count - 1;
		}
		public float GetLayerWeight(int i) { return i < layers.Count ? layers[i].weight : 0; }
		public void SetLayerWeight(int i, float w) { while (layers.Count <= i) layers.Add(new Layer { name = "Layer " + layers.Count, entry = "Idle", state = "Idle" }); layers[i].weight = w; }

		public void SetTrigger(string name)
		{
			parameters[name] = true;
			Layer l = layers.Find(x => x.triggers.Contains(name)) ?? layers[0];
			l.state = name;
			l.time = 0;
		}
		public void SetBool(string name, bool v) { parameters[name] = v; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float v) { parameters[name] = v; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (layerIndex < 0 || layerIndex >= layers.Count) return new AnimatorStateInfo();
			Layer l = layers[layerIndex];
			return new AnimatorStateInfo { layer = l.name, state = l.state };
		}

		internal void Tick()
		{
			foreach (Layer l in layers)
			{
				if (l.state == l.entry) continue;
				l.time += Time.deltaTime;
				if (l.time >= clipLength) { l.state = l.entry; l.time = 0; }
			}
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing; isPlaying is true from Play until the clip's length has passed (or Stop).</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		double playEnd = -1;
		bool playing;

		public bool isPlaying { get { return playing && (loop || Time.timeD < playEnd); } }
		public void Play() { playing = true; playEnd = Time.timeD + (clip != null ? clip.length : 0); }
		public void Stop() { playing = false; }
	}

	/// <summary>Plain bounds: a box (center, size) scaled with the object.</summary>
	public class Collider : Component
	{
		static readonly HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		public bool isTrigger;
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		internal virtual Vector3 Extents() { return lossy() * 0.5f; }
		internal Vector3 lossy() { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		internal virtual Vector3 Center() { return transform.position; }

		internal static bool Overlap(Collider a, Collider b)
		{
			Vector3 ca = a.Center(), cb = b.Center(), ea = a.Extents(), eb = b.Extents();
			return Math.Abs(ca.x - cb.x) <= ea.x + eb.x && Math.Abs(ca.y - cb.y) <= ea.y + eb.y && Math.Abs(ca.z - cb.z) <= ea.z + eb.z;
		}

		/// <summary>Each frame: Player-tagged colliders entering/leaving a trigger's bounds send
		/// OnTriggerEnter/OnTriggerExit(Collider) to the behaviours of both objects.</summary>
		internal static void CheckTriggers()
		{
			List<Collider> all = new List<Collider>();
			foreach (Object o in FindObjectsOfType(typeof(Collider)))
				if (((Collider)o).m_Enabled) all.Add((Collider)o);
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			foreach (Collider t in all)
			{
				if (!t.isTrigger) continue;
				foreach (Collider p in all)
					if (p != t && p.CompareTag("Player") && p.gameObject != t.gameObject && Overlap(t, p))
						now.Add(new KeyValuePair<Collider, Collider>(t, p));
			}
			foreach (KeyValuePair<Collider, Collider> k in new List<KeyValuePair<Collider, Collider>>(touching))
				if (!now.Contains(k)) { touching.Remove(k); if (k.Key && k.Value) Tell(k, "OnTriggerExit"); }
			foreach (KeyValuePair<Collider, Collider> k in now)
				if (touching.Add(k)) Tell(k, "OnTriggerEnter");
		}
		static void Tell(KeyValuePair<Collider, Collider> k, string message)
		{
			foreach (MonoBehaviour b in k.Key.GetComponents<MonoBehaviour>()) Engine.Send(b, message, k.Value);
			foreach (MonoBehaviour b in k.Value.GetComponents<MonoBehaviour>()) Engine.Send(b, message, k.Key);
		}
		internal static void Clear() { touching.Clear(); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 Center() { return transform.TransformPoint(center); }
		internal override Vector3 Extents() { return Vector3.Scale(size, lossy()) * 0.5f; }
	}

	public class AssetBundle : Object
	{
		readonly List<Object> assets = new List<Object>();

		/// <summary>A placeholder bundle holding the given assets, found by their names.</summary>
		public static AssetBundle CreatePlaceholder(string name, params Object[] assets)
		{
			AssetBundle b = new AssetBundle();
			b.name = name;
			b.assets.AddRange(assets);
			return b;
		}
		public bool Contains(string name) { return Find(name, typeof(Object)) != null; }
		public Object LoadAsset(string name) { return Find(name, typeof(Object)); }
		Object Find(string name, Type type)
		{
			foreach (Object a in assets)
				if (a && type.IsInstanceOfType(a) && string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase)) return a;
			return null;
		}
	}
}
