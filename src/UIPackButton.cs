/*
 * Shows one pack's button in the pack menu. Awake looks the pack up once by the serialized packId.
 * Each OnEnable reads the saved progress, wires the play button to select the pack and open the
 * level menu, and refreshes the lock state. OnDisable removes the listener, so re-enabling does
 * not stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPackButton : MonoBehaviour
{
    [SerializeField] Text _moreStarNeed;

    [SerializeField] Button playButton;
    [SerializeField] int packId;
    [SerializeField] Image lockImage;
    [SerializeField] Button buyButton;

    PackInfo info;
    /// <summary>
    /// {0} receives the pack's MinStarCount, so 30 gives "Need \n30 stars \nto unlock" across three
    /// lines.
    /// </summary>
    string needString = "Need \n{0} stars \nto unlock";

    void Awake()
    {
        info = PacksInfo.GetInfo(packId);
    }

    void OnEnable()
    {
        if (playButton != null)
            playButton.onClick.AddListener(() =>
            {
                if (info != null)
                {
                    GameController.SetId(info.Id, null);
                    UIController.CurrState = UIState.LevelMenu;
                }
            });
        
        PackProgress progress = Progress.GetProgress(packId);
        // If either lookup fails, the button keeps whatever state the scene gave it.
        if (info == null || progress == null)
            return;
        UpdateUI(info, progress);
    }

    void OnDisable()
    {
        if (playButton != null)
            playButton.onClick.RemoveAllListeners();
    }

    void UpdateUI(PackInfo info, PackProgress progress)
    {
        if (playButton != null)
            playButton.interactable = progress.IsOpen;
        
        if (_moreStarNeed != null)
        {
            // Cases are checked in order: open packs clear the hint, pack 0 asks for a Facebook
            // login, star-based packs show a star count, and other packs show a medal count taken
            // from the same MinStarCount field.
            if (progress.IsOpen)
                _moreStarNeed.text = string.Empty;
            else if (info.Id == 0)
                _moreStarNeed.text = "Login to Fb to unlock";
            else if (info.IsStarBase)
                _moreStarNeed.text = string.Format(needString, (info.MinStarCount));
            else if (!info.IsStarBase)
                _moreStarNeed.text = string.Format("need {0} medal", (info.MinStarCount));
        }

        
        if (lockImage != null)
            lockImage.enabled = !progress.IsOpen;
        if (buyButton != null)
            buyButton.gameObject.SetActive(!progress.IsOpen);
    }
}
