/*
 * Writes "ID : " followed by SystemInfo.deviceUniqueIdentifier into the Text on this GameObject,
 * once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDeviceId : MonoBehaviour
{
    private string deviceId
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    private void Awake()
    {
        Text txt = gameObject.GetComponent<Text>();
        txt.text = "ID : " + deviceId;
    }
}
