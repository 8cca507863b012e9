/*
 * Caps the application frame rate at frameCount in Awake, then measures the real frame rate and
 * draws it on screen as yellow text.
 */
using UnityEngine;

public class PutOnCameraToLockFrame : MonoBehaviour
{
	public int frameCount = 30;
	
	private float _updateInterval = 0.5f;
	private float _lastTimeRec = 0;
	private int _frameCnt = 0;
	private float _fps = 0;

	void Awake ()
	{
		Application.targetFrameRate = frameCount;
	}

	void Update()
	{
		_frameCnt++;
		if (Time.realtimeSinceStartup > _lastTimeRec + _updateInterval)
		{
			// Divides the frames counted by the real time that has passed; for example, 16 frames
			// in 0.5 s gives 32.
			_fps = _frameCnt / (Time.realtimeSinceStartup - _lastTimeRec);
			_frameCnt = 0;
			_lastTimeRec = Time.realtimeSinceStartup;
		}
	}

	void OnGUI()
	{
		string fpsString = "FPS:" + _fps.ToString("f2");
		GUI.color = new Color(1, 1, 0);
		GUI.Label(new Rect(0, 300, 300, 50), fpsString);
	}
}
