using UnityEngine;

/// <summary>
/// Display settings: switches the FPS read-out on and off.
/// </summary>
public class QualityAutomater : MonoBehaviour
{
	private static QualityAutomater instance;

	public FPSShow fpsShow;

	public static QualityAutomater getInstance()
	{
		if (instance == null)
		{
			Object[] objs = FindObjectsOfType(typeof(QualityAutomater));
			if (objs.Length > 1) Debug.Log("More than one instance of QualityAutomater was created");
			instance = (QualityAutomater)objs[0];
		}
		return instance;
	}

	/// <summary>
	/// Each call switches the FPS read-out.
	/// </summary>
	public void ShowFPS()
	{
		fpsShow.enabled = !fpsShow.enabled;
	}
}
