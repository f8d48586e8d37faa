// Stand-in for Unity's engine: UnityEngine.SceneManagement. Scenes are built by the host's Builder.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string m_Name;
		public string name { get { return m_Name; } }
	}

	public static class SceneManager
	{
		/// <summary>Set by the host: builds the named scene's objects.</summary>
		public static Action<string> Builder;
		internal static string current = "";

		public static Scene GetActiveScene() { return new Scene { m_Name = current }; }

		/// <summary>Destroys every object not kept by DontDestroyOnLoad, then calls Builder(sceneName).
		/// Called during a frame, it happens at the end of that frame (as Unity).</summary>
		public static void LoadScene(string sceneName)
		{
			if (Engine.inFrame) { Engine.sceneToLoad = sceneName; return; }
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) Engine.DestroyNow(go);
			current = sceneName;
			if (Builder != null) Builder(sceneName);
			else Debug.LogError("SceneManager.Builder is not set; scene '" + sceneName + "' not built");
		}
	}
}
