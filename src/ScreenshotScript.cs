using UnityEngine;

public class ScreenshotScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// Space writes screenshot.png, overwriting the previous capture each time.
			Application.CaptureScreenshot("screenshot.png");
		}
	}
}
