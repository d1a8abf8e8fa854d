/*
 * From the component's context menu, saves a screenshot into the project's __ScreenShots folder,
 * scaled by superSize.
 */
using UnityEngine;

public class MakeScreenShots : MonoBehaviour {
    public string filename;
    public int superSize;

    [ContextMenu("Make ScreenShot")]
    public void MakeScreenShot() {
        Application.CaptureScreenshot(Application.dataPath + "/__ScreenShots/" + filename, superSize);
    }
}
