// Stand-in for Unity's engine: renderer-side types (Camera, Renderer, Material, ProceduralMaterial, Sprite, GUI ...).
// Nothing is drawn; the values are kept so the game's code can read them back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	/// <summary>A blank placeholder sprite (the stand-in allows new Sprite(); Unity uses Sprite.Create).</summary>
	public class Sprite : Object { }

	public class Material : Object
	{
		public Material() { }
		public Material(string name) { this.name = name; }

		/// <summary>
		/// The body is empty, so a plain Material copies nothing here. Unity copies the source
		/// material's shader and property values.
		/// </summary>
		public virtual void CopyPropertiesFromMaterial(Material m) { }
	}

	public enum ProceduralPropertyType { Boolean, Float, Vector2, Vector3, Vector4, Color3, Color4, Enum, Texture, String }

	public sealed class ProceduralPropertyDescription
	{
		public string name;
		public ProceduralPropertyType type;
		internal ProceduralPropertyDescription Copy() { return (ProceduralPropertyDescription)MemberwiseClone(); }
	}

	/// <summary>A substance material: named inputs kept in a table. Setting an unknown input declares it
	/// (type from the setter). After RebuildTextures it is processing until a later frame.</summary>
	public class ProceduralMaterial : Material
	{
		static readonly List<ProceduralMaterial> rebuilding = new List<ProceduralMaterial>();
		List<ProceduralPropertyDescription> descriptions = new List<ProceduralPropertyDescription>();
		Dictionary<string, object> values = new Dictionary<string, object>();
		int rebuildFrame;
		bool processing;

		public ProceduralMaterial() { }
		public ProceduralMaterial(string name) { this.name = name; }

		public bool isProcessing { get { return processing; } }

		/// <summary>Declares an input with its type and value (host side).</summary>
		public void AddProceduralProperty(string n, ProceduralPropertyType type, object value)
		{
			ProceduralPropertyDescription d = descriptions.Find(x => x.name == n);
			if (d == null) { d = new ProceduralPropertyDescription { name = n }; descriptions.Add(d); }
			d.type = type;
			values[n] = value;
		}

		void Set(string n, ProceduralPropertyType type, object value)
		{
			if (!values.ContainsKey(n)) AddProceduralProperty(n, type, value);
			else values[n] = value;
		}
		T Get<T>(string n) { object v; return values.TryGetValue(n, out v) && v is T ? (T)v : default(T); }

		public ProceduralPropertyDescription[] GetProceduralPropertyDescriptions() { return descriptions.ToArray(); }
		public bool GetProceduralBoolean(string n) { return Get<bool>(n); }
		public void SetProceduralBoolean(string n, bool v) { Set(n, ProceduralPropertyType.Boolean, v); }
		public float GetProceduralFloat(string n) { return Get<float>(n); }
		public void SetProceduralFloat(string n, float v) { Set(n, ProceduralPropertyType.Float, v); }
		public Vector4 GetProceduralVector(string n) { return Get<Vector4>(n); }
		public void SetProceduralVector(string n, Vector4 v) { Set(n, ProceduralPropertyType.Vector4, v); }
		public Color GetProceduralColor(string n) { return Get<Color>(n); }
		public void SetProceduralColor(string n, Color v) { Set(n, ProceduralPropertyType.Color4, v); }
		public int GetProceduralEnum(string n) { return Get<int>(n); }
		public void SetProceduralEnum(string n, int v) { Set(n, ProceduralPropertyType.Enum, v); }
		public Texture2D GetProceduralTexture(string n) { return Get<Texture2D>(n); }
		public void SetProceduralTexture(string n, Texture2D v) { Set(n, ProceduralPropertyType.Texture, v); }

		public void RebuildTextures()
		{
			processing = true;
			rebuildFrame = Time.frameCount;
			if (!rebuilding.Contains(this)) rebuilding.Add(this);
		}
		void RebuildTexturesImmediately() { processing = false; rebuilding.Remove(this); }
		public static void StopRebuilds()
		{
			foreach (ProceduralMaterial m in rebuilding) m.processing = false;
			rebuilding.Clear();
		}
		internal static void Tick()
		{
			foreach (ProceduralMaterial m in rebuilding.ToArray())
				if (Time.frameCount > m.rebuildFrame) m.RebuildTexturesImmediately();
		}

		public override void CopyPropertiesFromMaterial(Material m)
		{
			base.CopyPropertiesFromMaterial(m);
			ProceduralMaterial p = m as ProceduralMaterial;
			if (p == null) return;
			values = new Dictionary<string, object>(p.values);
			descriptions = new List<ProceduralPropertyDescription>();
			foreach (ProceduralPropertyDescription d in p.descriptions)
				descriptions.Add(d.Copy());
		}

		internal override Object CloneAsset()
		{
			ProceduralMaterial m = (ProceduralMaterial)base.CloneAsset();
			m.CopyPropertiesFromMaterial(this);
			m.processing = false;
			return m;
		}
	}

	public class Renderer : Component
	{
		[SerializeField] Material[] m_Materials = new Material[1];
		[SerializeField] bool m_Enabled = true;
		bool instanced;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; instanced = false; }
		}
		public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = (Material[])value.Clone(); instanced = false; } }
		/// <summary>The renderer's own copy of its material, made on first use (as Unity does).</summary>
		public Material material
		{
			get { Instance(); return sharedMaterial; }
			set { sharedMaterial = value; instanced = true; }
		}
		public Material[] materials { get { Instance(); return sharedMaterials; } set { sharedMaterials = value; instanced = true; } }
		void Instance()
		{
			if (instanced) return;
			instanced = true;
			for (int i = 0; i < m_Materials.Length; i++)
				if (m_Materials[i] != null)
				{
					Material c = (Material)Object.Instantiate(m_Materials[i]);
					c.name = m_Materials[i].name + " (Instance)";
					m_Materials[i] = c;
				}
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged MainCamera on an active object (else any active camera).</summary>
		public static Camera main
		{
			get
			{
				Camera any = null;
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (!c.enabled) continue;
					if (c.CompareTag("MainCamera")) return c;
					if (any == null) any = c;
				}
				// When no enabled camera has the MainCamera tag, this stub falls back to the first
				// active one. Unity returns null in that case.
				return any;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		[SerializeField] bool m_Emission = true;
		bool playing;
		public bool enableEmission { get { return m_Emission; } set { m_Emission = value; } }
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		/// <summary>
		/// The withChildren flag is ignored and only this system's own flag changes. In Unity, the
		/// child particle systems play or stop too.
		/// </summary>
		public void Play(bool withChildren) { playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { playing = false; }
		/// <summary>
		/// Clear does nothing here. Unity removes the system's live particles.
		/// </summary>
		public void Clear() { }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		/// <summary>The labels drawn by OnGUI in the last frame (stand-in readout).</summary>
		public static readonly List<string> labels = new List<string>();
		public static Color color = Color.white;
		/// <summary>
		/// The position and style are ignored and nothing is drawn, unlike Unity's GUI.Label; only
		/// the text is appended.
		/// </summary>
		public static void Label(Rect position, string text) { labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}
}
