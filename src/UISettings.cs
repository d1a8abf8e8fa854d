/*
 * Settings panel. Show and Close toggle the object's active state, which in turn runs OnEnable and
 * OnDisable. Those add and remove the handlers for progress reset, unlocking everything, resetting
 * achievements and going back to the main menu. The listeners exist only while the panel is
 * visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour
{
    [SerializeField] Button resetProgresssButton;
    [SerializeField] Button restorePurchaces;
    [SerializeField] Button testUnlockButton;
    [SerializeField] Button testResetGameCenter;
    [SerializeField] Button backButton;

    void OnEnable()
    {
        // ResetProgress is passed as a method group, so it is bound directly without a wrapper
        // delegate.
        if (resetProgresssButton != null)
            resetProgresssButton.onClick.AddListener(Progress.ResetProgress);
        if (backButton != null)
            backButton.onClick.AddListener(delegate
            {
                UIController.CurrState = UIState.MainMenu;
            });
        if (testUnlockButton != null)
            testUnlockButton.onClick.AddListener(delegate
            {
                Progress.UnLockAllProgress();
            });
        if (testResetGameCenter != null)
            testResetGameCenter.onClick.AddListener(delegate
            {
                GameCenterBase.ResetAllAchieve();
            });
    }

    void OnDisable()
    {
        if (resetProgresssButton != null)
            resetProgresssButton.onClick.RemoveAllListeners();
        if(backButton != null)
            backButton.onClick.RemoveAllListeners();
        if(testUnlockButton != null)
            testUnlockButton.onClick.RemoveAllListeners();
        if(testResetGameCenter != null)
            testResetGameCenter.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Activating the object triggers OnEnable, which wires the buttons. Close triggers OnDisable,
    /// which removes them again.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }
    
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
