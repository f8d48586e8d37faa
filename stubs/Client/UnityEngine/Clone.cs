// Stand-in for Unity's engine: Instantiate's copy of what Unity serializes, with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Clone
	{
		internal static Object Make(Object original, Transform parent, bool setPose, Vector3 pos, Quaternion rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (original is Component) src = ((Component)original).gameObject;
			if (src == null) { Object a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }

			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> pairs = new List<Component>();
			GameObject root = CopyTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			for (int i = 0; i < pairs.Count; i += 2) CopyFields(pairs[i], pairs[i + 1], map, 0);

			Transform t = root.transform;
			Vector3 wp = src.transform.position;
			Quaternion wr = src.transform.rotation;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			if (parent == null) { t.position = wp; t.rotation = wr; }
			if (setPose) { t.position = pos; t.rotation = rot; }
			if (root.activeInHierarchy) Engine.ActiveChanged(root, true);
			Object r;
			map.TryGetValue(original, out r);
			return r;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> pairs)
		{
			GameObject go = new GameObject(src.name);
			if (src.transform is RectTransform) go.UseRectTransform();
			go.tag = src.tag;
			go.m_Active = src.m_Active;
			go.transform.CopyFrom(src.transform);
			if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				go.components.Add(n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform ch in src.transform.children) CopyTree(ch.gameObject, go.transform, map, pairs);
			return go;
		}

		/// <summary>Copies public and [SerializeField] instance fields (not delegates, not [NonSerialized]).</summary>
		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					bool ok;
					object v = Copy(f.GetValue(from), map, depth, out ok);
					if (ok) f.SetValue(to, v);
				}
			}
		}

		/// <summary>
		/// Copying goes by the value's runtime type, so subclass instances and interface-typed
		/// fields are deep-copied, and a null class field stays null. Unity's serializer goes by
		/// the declared field type, skips interface fields, and turns a null serializable class
		/// into a new instance.
		/// </summary>
		static object Copy(object v, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { bool ek; object e = Copy(a.GetValue(i), map, depth + 1, out ek); if (ek) r.SetValue(e, i); }
				return r;
			}
			// Nested lists and arrays of lists are copied element by element here, though Unity
			// does not serialize them.
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { bool ek; object c = Copy(e, map, depth + 1, out ek); l.Add(ek ? c : null); }
				return l;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && depth < 10 && !typeof(IDictionary).IsAssignableFrom(t))
			{
				object n;
				try { n = Activator.CreateInstance(t, true); }
				catch (MissingMethodException) { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			ok = false;
			return null;
		}
	}
}
