// Stand-in for Unity's engine: the frame loop and object registry (host API: Engine.Step / Reset / Quit).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour owner; public string method; public double due; public float rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static bool inFrame;
		internal static string sceneToLoad;

		/// <summary>One frame: Start, Update, Invokes, coroutines, physics/animation stand-ins, tweens, LateUpdate,
		/// OnGUI; then Destroy()ed objects are removed and a requested scene is loaded.</summary>
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.timeD += deltaTime;
			inFrame = true;
			try
			{
				List<MonoBehaviour> all = Behaviours();
				foreach (MonoBehaviour b in all)
					if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
				// This stub never sends FixedUpdate, while Unity calls it on every physics step.
				foreach (MonoBehaviour b in all)
					if (b.started && Live(b)) Send(b, "Update");
				RunInvokes();
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.done && c.Ready) c.Advance();
				Collider.CheckTriggers();
				foreach (GameObject go in objects.ToArray())
				{
					if (go.destroyed || !go.activeInHierarchy) continue;
					foreach (Component c in go.components.ToArray())
					{
						Animator a = c as Animator;
						if (a != null && a.enabled) a.Tick();
						UnityEngine.AI.NavMeshAgent n = c as UnityEngine.AI.NavMeshAgent;
						if (n != null && n.enabled) n.Tick();
					}
				}
				ProceduralMaterial.Tick();
				UnityEngine.Advertisements.Advertisement.Tick();
				try { DG.Tweening.DOTween.Tick(Time.deltaTime); }
				catch (Exception e) { LogException(e, null); }
				foreach (MonoBehaviour b in all)
					if (b.started && Live(b)) Send(b, "LateUpdate");
				GUI.labels.Clear();
				// This stub sends OnGUI once per frame, while Unity calls it once per GUI event,
				// at least a Layout and a Repaint each frame.
				foreach (MonoBehaviour b in all)
					if (b.started && Live(b)) Send(b, "OnGUI");
				Input.EndFrame();
				foreach (KeyValuePair<Object, double> d in toDestroy.ToArray())
					if (d.Value <= Time.timeD + 1e-4) { toDestroy.Remove(d); DestroyNow(d.Key); }
			}
			finally { inFrame = false; }
			if (sceneToLoad != null)
			{
				string s = sceneToLoad;
				sceneToLoad = null;
				UnityEngine.SceneManagement.SceneManager.LoadScene(s);
			}
		}

		/// <summary>Destroys every object (DontDestroyOnLoad ones too); time 0; input cleared. PlayerPrefs stay on disk and are read again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			sceneToLoad = null;
			ProceduralMaterial.StopRebuilds();
			Collider.Clear();
			UnityEngine.Advertisements.Advertisement.Clear();
			UnityEngine.SceneManagement.SceneManager.current = "";
			Time.Reset();
			Input.EndFrame();
			PlayerPrefs.Forget();
			Application.quitRequested = false;
			GUI.labels.Clear();
			try { DG.Tweening.DOTween.Clear(); }
			catch (Exception e) { LogException(e, null); }
		}

		/// <summary>Sends OnApplicationQuit to every active behaviour (call before leaving the program).</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.m_GameObject.activeInHierarchy) Send(b, "OnApplicationQuit");
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.m_Enabled && b.m_GameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> r = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour) r.Add((MonoBehaviour)c);
			return r;
		}

		static void RunInvokes()
		{
			for (int guard = 0; guard < 10000; guard++)
			{
				Pending next = null;
				foreach (Pending p in invokes)
					if (p.due <= Time.timeD + 1e-4 && (next == null || p.due < next.due)) next = p;
				if (next == null) return;
				if (next.rate < 0) invokes.Remove(next);
				else next.due += Math.Max(next.rate, 1e-3);
				MonoBehaviour o = next.owner;
				if (o.destroyed) { invokes.Remove(next); continue; }
				if (!o.m_GameObject.activeInHierarchy) continue;
				if (FindMethod(o.GetType(), next.method, 0) == null)
					Debug.LogError("Trying to Invoke method: " + o.GetType().Name + "." + next.method + " couldn't be called.");
				else Send(o, next.method);
			}
		}

		/// <summary>A method by name on the type or its bases, private ones included, taking argc arguments.</summary>
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message on a behaviour if it has one; exceptions are logged, as Unity does.</summary>
		internal static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), message, args.Length);
			if (m == null) return;
			try
			{
				object r = m.Invoke(b, args);
				if (r is System.Collections.IEnumerator && b.m_GameObject.activeInHierarchy)
					b.StartCoroutine((System.Collections.IEnumerator)r);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e, b); }
			catch (Exception e) { LogException(e, b); }
		}

		/// <summary>
		/// This logs only the exception's type, message, owner name and first stack frame, while
		/// Unity's Debug.LogException prints the whole stack trace.
		/// </summary>
		internal static void LogException(Exception e, Object context)
		{
			string where = "";
			if (e.StackTrace != null)
			{
				string[] lines = e.StackTrace.Split('\n');
				where = " " + lines[0].Trim();
			}
			Debug.LogError(e.GetType().Name + ": " + e.Message + (context != null ? " [" + context.name + "]" : "") + where);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			foreach (KeyValuePair<Object, double> d in toDestroy) if (ReferenceEquals(d.Key, obj)) return;
			toDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (comp is Transform) go = comp.gameObject;
			if (go != null)
			{
				DestroyTree(go);
				Transform t = go.transform;
				if (t.parent != null) { t.parent.children.Remove(t); t.parentT = null; }
			}
			else if (comp != null)
			{
				comp.OnDestroyed();
				comp.destroyed = true;
				comp.m_GameObject.components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform c in go.transform.children.ToArray()) DestroyTree(c.gameObject);
			foreach (Component c in go.components.ToArray()) c.OnDestroyed();
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>go's activeInHierarchy changed: Awake/OnEnable or OnDisable down its tree.</summary>
		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || go.activeInHierarchy != active) continue;
				if (active) c.OnActivate();
				else
				{
					c.OnDeactivate();
					if (c is MonoBehaviour) ((MonoBehaviour)c).StopAllCoroutines();
				}
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.m_Active && !t.gameObject.destroyed) ActiveChanged(t.gameObject, active);
		}
	}

	public static class Time
	{
		internal static double timeD;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)timeD; } }
		internal static int frameCount;

		internal static void Reset()
		{
			timeD = deltaTime = frameCount = 0;
		}
	}
}
