/*
 * Whenever grabScreenshot is set, the next frame saves a screenshot at twice the resolution,
 * numbered from 0, and clears the flag.
 */
using UnityEngine;

public class ScreenshotGraber : MonoBehaviour {
    public bool grabScreenshot;
    int count = 0;

    void Update()
    {
        if (grabScreenshot == true)
        {
            Application.CaptureScreenshot("Screenshot" + count + ".png", 2);
            grabScreenshot = false;
            count++;
        }
    }
}
