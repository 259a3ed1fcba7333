/*
 * Counts frames and, once at least one second has gone by, shows that count as FPS in the top-left
 * corner. Start also raises the orthographic size on tall screens and asks for 60 frames per
 * second.
 */
using UnityEngine;

public class FPSMonitor : MonoBehaviour 
{
	private int fpsCount;
	private int fpsResult;
	private double elapsedTime;
	private GUIStyle style;

	// Use this for initialization
	void Start () 
	{
		fpsCount = 0;
		fpsResult = 0;
		elapsedTime = 0;
		style = new GUIStyle();

		float ratio = (float)Screen.height/(float)Screen.width;
		// For example, 1920 ÷ 1080 ≈ 1.78 is above 1.6, so the size becomes 23.5.
		if(ratio > 1.6f)
		{
			Camera.mainCamera.orthographicSize = 23.5f;  
		}

		Application.targetFrameRate = 60;
	}
	
	// Update is called once per frame
	void Update () 
	{
		fpsCount++;
		elapsedTime += Time.deltaTime;

		if(elapsedTime >= 1)
		{
			fpsResult = fpsCount; 
			fpsCount = 0;
			// Time past one second is discarded, so each window starts again from 0.
			elapsedTime = 0;
		}
	}

	void OnGUI()
	{
		GUI.Label (new Rect(0,0,200,50), "FPS:" + fpsResult, style);
	}
}
