/*
 * Level-complete screen. OnEnable wires the menu, reload and next buttons, subscribes to progress
 * changes and renders GameController.LastResult. HandleSetProgress runs on subscribe and on every
 * progress update, so the next button becomes usable as soon as the next level unlocks while the
 * screen is open. UpdateUI maps the result's star count to three animator flags, shows the result
 * name and shows the medal image only for medal results.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWinLevel : MonoBehaviour
{
    [SerializeField] Button menuButton;
    [SerializeField] Button reloadButton;
    [SerializeField] Button nextButton;
    
    [SerializeField] Text packNameText;
    [SerializeField] float timeStars = 1f;

    [SerializeField] Animator star1;
    [SerializeField] Animator star2;
    [SerializeField] Animator star3;
    [SerializeField] Image MedalImage;
    [SerializeField] Color activeColor;
    [SerializeField] Color passiveColor;

    void OnEnable()
    {
        if(menuButton != null)
            menuButton.onClick.AddListener(delegate
            {
                GameController.OpenMenu(false);
            });
            
        if(reloadButton != null)
            reloadButton.onClick.AddListener(() => GameController.ReloadLevel());
            
        if(nextButton != null)
            nextButton.onClick.AddListener(() => GameController.NextLevel());

        Progress.ActionSetProgress += HandleSetProgress;
        // Called once directly so the next button is correct before any progress event arrives.
        HandleSetProgress();

        UpdateUI(GameController.LastResult);
    }

    void HandleSetProgress()
    {
        nextButton.interactable = GameController.HaveNextLevel;
    }

    void OnDisable()
    {
        if (menuButton != null)
            menuButton.onClick.RemoveAllListeners();
        
        if (reloadButton != null)
            reloadButton.onClick.RemoveAllListeners();
        
        if (nextButton != null)
            nextButton.onClick.RemoveAllListeners();

        Progress.ActionSetProgress -= HandleSetProgress;
    }

    void UpdateUI(LevelResult result)
    {
        // A null result leaves the stars, name and medal as they were last shown.
        if (result == null)
            return;

        // Each star is on when the count reaches its rank. StarCount 2 gives on, on, off.
        SetStars(result.StarCount >= 1, result.StarCount >= 2, result.StarCount >= 3);

        if (packNameText != null)
            packNameText.text = result.Name;

        if (MedalImage != null)
            MedalImage.enabled = result.IsMedal;
    }

    void SetStars(bool isStar1, bool isStar2, bool isStar3)
    {
        // Each star's Animator controller needs a bool parameter named "isOn".
        star1.SetBool("isOn", isStar1);
        star2.SetBool("isOn", isStar2);
        star3.SetBool("isOn", isStar3);
    }
}
