/*
 * Draws the smoothed frame time and frame rate in green at the top-left of the screen on each GUI
 * pass.
 */
using UnityEngine;

public class FPSShow : MonoBehaviour
{
	private float deltaTime = 0.0f;
	
	void Update()
	{
		// Moving average: each frame moves the estimate 10% toward the latest delta, so 0.02 with
		// a new 0.03 gives 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		// Height and font scale with screen height, at 2% and 1/40.
		Rect rect = new Rect(0, 0, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		style.fontSize = h / 40;
		style.normal.textColor = Color.green;
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
