// The host's part of Unity's scenes: Unity loads scenes from files that are not in the project, so the start
// builds each scene the code implies, with the game's real classes and blank placeholders for art.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Builds the named scene under an inactive root, then activates the root, so every Awake and OnEnable
	/// sees its fields wired, as in a scene Unity loaded.
	/// </summary>
	public static void Build(string name)
	{
		if (name == "MainMenu" && Object.FindObjectOfType<SFX>() == null) Managers();
		GameObject root = new GameObject(name);
		root.SetActive(false);
		switch (name)
		{
			case "MainMenu": MainMenu(root.transform); break;
			case "Battle": Battle(root.transform); break;
			case "Lesson": Lesson(root.transform); break;
			case "Demo": Demo(root.transform); break;
			default: Debug.LogError("No scene named " + name); break;
		}
		root.SetActive(true);
	}

	public static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject obj = new GameObject(name);
		if (parent != null) obj.transform.SetParent(parent, false);
		obj.SetActive(active);
		return obj;
	}

	public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	public static Text Label(string name, Transform parent, string text = "")
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	public static Image Img(string name, Transform parent, bool active = true)
	{
		Image image = Add<Image>(name, parent, active);
		image.sprite = Blank(name);
		return image;
	}

	public static Sprite Blank(string name)
	{
		Sprite sprite = new Sprite();
		sprite.name = name;
		return sprite;
	}
}
