// The host's part of Unity's input and UI: what a player's tap on a button, typing in a field, a key, a
// swipe or a look at the screen does. Used by the start (Program) and by the tests.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>The active object whose name, or path ending, is the given text.</summary>
	public static GameObject Find(string name)
	{
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.name == name || Path(t).EndsWith("/" + name)) return t.gameObject;
		}
		return null;
	}

	public static string Path(Transform t)
	{
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}

	/// <summary>
	/// What a UI button's onClick does: calls that public method of the object's component, with the
	/// argument read as the parameter's type (number, bool, text, enum or another object by name).
	/// The method onClick runs what the scene wired to the object's Button.
	/// </summary>
	public static void Tap(string name, string method, string arg = null)
	{
		GameObject obj = Find(name);
		if (obj == null) throw new ArgumentException("No active object " + name);
		// The connecting overlay covers the screen and takes the taps on what lies under it.
		AppCanvas overlay = UnityEngine.Object.FindObjectOfType<AppCanvas>();
		if (overlay != null && overlay.imageConnecting.gameObject.activeInHierarchy && !Path(obj.transform).StartsWith(Path(overlay.transform)))
		{
			Console.WriteLine("The connecting overlay covers " + name + ": the tap does nothing");
			return;
		}
		// A Button's onClick does not fire while it is not interactable.
		Button button = obj.GetComponent<Button>();
		if (button != null && !button.interactable)
		{
			Console.WriteLine(name + " is not interactable: the tap does nothing");
			return;
		}
		// A button the scene wired to another object's method.
		if (button != null && method == "onClick")
		{
			button.onClick.Invoke();
			return;
		}
		foreach (Component c in obj.GetComponents<Component>())
		{
			foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != method || ps.Length != (arg == null ? 0 : 1)) continue;
				m.Invoke(c, arg == null ? new object[0] : new object[] { Convert(arg, ps[0].ParameterType) });
				return;
			}
		}
		throw new ArgumentException("No public " + method + (arg == null ? "()" : "(arg)") + " on " + name);
	}

	private static object Convert(string arg, Type type)
	{
		if (type.IsEnum) return Enum.Parse(type, arg);
		if (type == typeof(string)) return arg;
		if (type == typeof(GameObject)) return Find(arg);
		if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	public static void Type(string name, string text)
	{
		Find(name).GetComponent<InputField>().text = text;
	}

	/// <summary>Every active Text with its object's path, then the labels GUI drew in the last frame, one a line.</summary>
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		List<string> lines = new List<string>();
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.enabled) lines.Add(Path(text.transform) + ": " + text.text);
		}
		lines.Sort(StringComparer.Ordinal);
		foreach (string label in GUI.labels) lines.Add("GUI: " + label);
		foreach (string line in lines) sb.AppendLine(line);
		return sb.ToString();
	}
}
