/*
 * Shows one level's day-mode progress on a button and starts that level when clicked. Show stores
 * the pack id and level info and reads the saved progress. UpdateUI then either greys the button
 * out for a blocked level, or shows its number, its medal and a star sprite for 0 to 3 stars.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UILevelButton : MonoBehaviour
{
    [SerializeField]
    Sprite starNo;
    [SerializeField]
    Sprite starOne;
    [SerializeField]
    Sprite starTwo;
    [SerializeField]
    Sprite starThree;
    [SerializeField]
    Text _name;
    [SerializeField]
    Image _isMedal;
    [SerializeField]
    Image starImage;
    [SerializeField]
    Button button;

    int packId;
    bool isDayMode;
    LevelInfo info;

    /// <summary>
    /// Clicks are ignored until Show has set info. After that, a click starts the stored pack and
    /// level and switches the UI to the game menu.
    /// </summary>
    void OnEnable()
    {
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (info != null)
            {
                GameController.Start(packId, info.Id);
                UIController.CurrState = UIState.GameMenu;
            }
        });
    }

    /// <summary>
    /// Removes the click listener that OnEnable adds, so re-enabling the button does not register a
    /// second one.
    /// </summary>
    void OnDisable()
    {
        gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public void Show(int packId, LevelInfo info, bool isDayMode)
    {
        this.info = info;
        this.packId = packId;
        this.isDayMode = isDayMode;
        LevelProgress progress = Progress.GetProgress(packId, info.Id);
        // When no progress is stored for the level, the button keeps its prefab appearance.
        if (info == null || progress == null)
        {
            return;
        }

        UpdateUI(info, progress, isDayMode);
    }

    void LevelUpdate(int packId, LevelProgress progress)
    {
        if (packId == this.packId && progress.Id == info.Id)
        {
            UpdateUI(info, progress, isDayMode);
        }
    }

    void UpdateUI(LevelInfo info, LevelProgress progress, bool isDayMode)
    {
        ModeProgress cmp = progress.DayMode;
        // A blocked level hides its number, medal and stars, and its button cannot be clicked.
        if (cmp.State == ModeState.Blocked)
        {
            if (_name != null)
            {
                _name.enabled = false;
            }
            if (_isMedal != null)
            {
                _isMedal.enabled = false;
            }
            if (starImage != null)
            {
                starImage.enabled = false;
            }
            if (button != null)
            {
                button.interactable = false;
            }
        }
        else
        {
            if (_name != null)
            {
                _name.enabled = true;
            }
            if (starImage != null)
            {
                starImage.enabled = true;
            }
            if (button != null)
            {
                button.interactable = true;
            }

            if (_name != null)
            {
                // Level ids are zero-based, so id 0 is shown as 1.
                _name.text = (info.Id + 1).ToString();
            }
            if (_isMedal != null)
            {
                _isMedal.enabled = cmp.IsMedal;
            }
            // A star count outside 0 to 3 matches no case and leaves the current sprite in place.
            switch (cmp.StarCount)
            {
                case 0:
                    starImage.sprite = starNo;
                    break;
                case 1:
                    starImage.sprite = starOne;
                    break;
                case 2:
                    starImage.sprite = starTwo;
                    break;
                case 3:
                    starImage.sprite = starThree;
                    break;
            }
        }
    }
}
