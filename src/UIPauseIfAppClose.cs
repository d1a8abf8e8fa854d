/*
 * While this component is enabled, the game is forced into pause when the application pauses or
 * quits. The pause object is shown and the in-game object hidden. isOpen mirrors the enabled
 * state, so a disabled instance ignores these callbacks.
 */
using UnityEngine;

public class UIPauseIfAppClose : MonoBehaviour
{
    bool isOpen;
    [SerializeField] GameObject inPauseObj;
    [SerializeField] GameObject inGameObj;

    void OnEnable()
    {
        isOpen = true;
    }

    void OnDisable()
    {
        isOpen = false;
    }

    void OnApplicationQuit()
    {
        if (isOpen)
        {
            GameController.Pause(true);
            Pause(true);
        }
    }

    /// <summary>
    /// pauseStatus is not checked, so this pauses both when the app goes to the background and when
    /// it returns.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (isOpen)
        {
            GameController.Pause(true);
            Pause(true);
        }
    }
    
    void Pause(bool value)
    {
        if (inPauseObj != null)
            inPauseObj.gameObject.SetActive(value);
        if (inGameObj != null)
            inGameObj.gameObject.SetActive(!value);
    }
}
