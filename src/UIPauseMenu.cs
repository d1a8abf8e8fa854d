/*
 * Pause menu that wires its menu, restart, continue and next buttons to GameController on enable
 * and clears them on disable. Each time it opens, it recomputes whether a next level exists and
 * shows the current level label.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPauseMenu : MonoBehaviour
{
    [SerializeField] Button menuButton;
    [SerializeField] Button restartButton;
    [SerializeField] Button continueButton;
    [SerializeField] Button nextButton;
    [SerializeField] Text nameText;
    
    void OnEnable()
    {
        if(menuButton != null)
            menuButton.onClick.AddListener(delegate
            {
                GameController.OpenMenu(true);
            });
            
        if(restartButton != null)
            restartButton.onClick.AddListener(delegate
            {
                GameController.ReloadLevel(true);
            });
            
        if(continueButton != null)
            continueButton.onClick.AddListener(delegate
            {
                GameController.Pause(false);
            });
            
        if(nextButton != null)
            nextButton.onClick.AddListener(delegate
            {
                GameController.NextLevel(true);
            });
        // This is re-read on every enable, so the next button reflects progress at the moment the
        // menu opens.
        nextButton.interactable = GameController.HaveNextLevel;

        if (nameText != null)
            nameText.text = string.Format("Level {0} - {1}", GameController.CurrPackId, GameController.CurrLevelId + 1);
    }

    void OnDisable()
    {
        if(menuButton != null)
            menuButton.onClick.RemoveAllListeners();
        if(restartButton != null)
            restartButton.onClick.RemoveAllListeners();
        if(continueButton != null)
            continueButton.onClick.RemoveAllListeners();
        if(nextButton != null)
            nextButton.onClick.RemoveAllListeners();
    }
}
