/*
 * On each F9 press, saves a screenshot under the first screenshotN.png name, counting up from the
 * last number used, for which no file exists.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour {
    int screenshotCount;
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown("f9"))
        {
            do
            {
                screenshotCount++;
            } while (File.Exists("screenshot" + screenshotCount + ".png"));

            Application.CaptureScreenshot("screenshot" + screenshotCount + ".png");        
        }
	}
}
