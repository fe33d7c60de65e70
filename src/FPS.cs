/*
 * Draws a red frame-time and frame-rate readout in the upper left from an exponentially smoothed
 * frame time.
 */
using UnityEngine;

public class FPS: MonoBehaviour
{
	float deltaTime = 0.0f;
	
	void Update()
	{
		// Moves 10% toward the latest frame time each frame; for example, 0.02 smoothed with a new
		// 0.03 gives 0.021.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}
	
	void OnGUI()
	{
		int w = Screen.width, h = Screen.height;
		
		GUIStyle style = new GUIStyle();
		
		Rect rect = new Rect(10, 50, w, h * 2 / 100);
		style.alignment = TextAnchor.UpperLeft;
		// Font size scales with screen height, 4 percent of it, so the readout keeps its
		// proportion across resolutions.
		style.fontSize = h * 4 / 100;
		style.normal.textColor = new Color (1.0f, 0.0f, 0.0f, 1.0f);
		float msec = deltaTime * 1000.0f;
		float fps = 1.0f / deltaTime;
		string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
		GUI.Label(rect, text, style);
	}
}
