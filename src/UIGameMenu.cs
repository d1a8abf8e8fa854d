/*
 * Runs the in-level overlay. Three star images light up from LevelStatistic star counts, and the
 * reload, pause and hint buttons call into GameController and HidingObjects.
 * GameController.ActionPause swaps the pause menu with the in-game menu. Subscriptions and button
 * listeners are added in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGameMenu : MonoBehaviour
{
    [SerializeField]
    private Button reloadButton;
    [SerializeField]
    private Button pauseButton;
    [SerializeField]
    private Button hintButton;

    [SerializeField]
    private GameObject conditionPrefab;

    [SerializeField]
    private Image star1;
    [SerializeField]
    private Image star2;
    [SerializeField]
    private Image star3;
    [SerializeField]
    private Color activeColor;
    [SerializeField]
    private Color passiveColor;

    [SerializeField]
    private GameObject pauseMenu;
    [SerializeField]
    private GameObject inGameMenu;
    [SerializeField]
    private GameObject progressMenu;

    private void OnLevelWasLoaded(int i)
    {
        // After a scene load the progress menu is hidden, and the next OnEnable turns it on again.
        progressMenu.SetActive(false);
    }

    private void OnEnable()
    {
        progressMenu.SetActive(true);
        // A star count of 0 sets all three stars to passiveColor before any event arrives.
        UpdateValue(ConditionType.star, 0);
        LevelStatistic.Update += UpdateValue;
        LevelStatistic.ResetAll += HandleResetAll;
        GameController.ActionPause += Pause;
        // A pause raised or lifted while this menu was closed went unheard: the overlay is brought in
        // step with it.
        if (pauseMenu != null && pauseMenu.activeSelf != (Time.timeScale == 0))
            Pause(Time.timeScale == 0);

        if (reloadButton != null)
        {
            // Listeners are added on every enable, so OnDisable must remove them, or one click
            // would fire several times.
            reloadButton.onClick.AddListener(() => GameController.ReloadLevel(true));
        }

        if (pauseButton != null)
        {
            pauseButton.onClick.AddListener(() => GameController.Pause(true));
        }

        if (hintButton != null)
        {
            hintButton.onClick.AddListener(() => HidingObjects.IsVisible = true);
        }
    }

    void HandleResetAll()
    {
        star1.color= passiveColor;
        star2.color = passiveColor;
        star3.color = passiveColor;
    }

    private void OnDisable()
    {
        LevelStatistic.Update -= UpdateValue;
        LevelStatistic.ResetAll -= HandleResetAll;
        GameController.ActionPause -= Pause;

        if (reloadButton != null)
        {
            // RemoveAllListeners also drops any listener that other code added to these buttons at
            // runtime, not only the ones from OnEnable.
            reloadButton.onClick.RemoveAllListeners();
        }

        if (pauseButton != null)
        {
            pauseButton.onClick.RemoveAllListeners();
        }

        if (hintButton != null)
        {
            hintButton.onClick.RemoveAllListeners();
        }
    }

    private void UpdateValue(object type, int value)
    {
        if (type.Equals(ConditionType.star))
        {
            // For example, a value of 2 lights star1 and star2 and leaves star3 passive; any value
            // above 3 lights all three.
            star1.color = value >= 1 ? activeColor : passiveColor;
            star2.color = value >= 2 ? activeColor : passiveColor;
            star3.color = value >= 3 ? activeColor : passiveColor;
        }
    }

    public void Pause(bool value)
    {
        if (pauseMenu != null)
        {
            // A value of true shows pauseMenu and hides inGameMenu; false does the reverse.
            pauseMenu.gameObject.SetActive(value);
        }

        if (inGameMenu != null)
        {
            inGameMenu.gameObject.SetActive(!value);
        }
    }
}
