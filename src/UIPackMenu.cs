/*
 * Pack selection screen that pages packs horizontally in a FixedScrollRect. Horizontal step i
 * stands for packIds[i], and its labels come from the parallel starStrings, medalStrings and
 * nameStrings arrays. OnEnable rebuilds those strings from current progress, wires the buttons,
 * shows the star and medal totals, subscribes to step changes and runs the handler once for the
 * current step. The left and right buttons move one step at a time. GameController's current-id
 * event scrolls to the matching pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPackMenu : MonoBehaviour
{
    [SerializeField] RectTransform gridRoot;
    [SerializeField] GameObject packButtonPrefab;
    [SerializeField] Button backButton;
    [SerializeField] Text allStars;
    [SerializeField] Text allMedals;
    [SerializeField] FixedScrollRect rect;
    [SerializeField] Button leftButton;
    [SerializeField] Button rightButton;

    [Header("Информация о выбранном паке")]
    [SerializeField] Text packName;
    [SerializeField] Text stars;
    [SerializeField] Text medals;
        
    /// <summary>
    /// GenerateStrings writes index i for each entry in packIds, and HandleOnIntValueChanged reads
    /// them by horizontal step. These arrays therefore need at least packIds.Length elements.
    /// </summary>
    [SerializeField] string[] starStrings = new string[0];
    [SerializeField] string[] medalStrings = new string[0];
    [SerializeField] string[] nameStrings = new string[0];
    [SerializeField] int[] packIds = new int[0];

    void OnEnable()
    {
        GenerateStrings();

        if (backButton != null)
            backButton.onClick.AddListener(delegate
            {
                UIController.CurrState = UIState.MainMenu;
            });
        if (allStars != null)
            allStars.text = Progress.StarCount.ToString();
        if (allMedals != null)
            allMedals.text = Progress.MedalCount.ToString();
        if (leftButton != null)
            leftButton.onClick.AddListener(GoLeft);
        if (rightButton != null)
            rightButton.onClick.AddListener(GoRight);

        // The handler is called once right after subscribing, so the labels and arrow states match
        // the current position without waiting for a scroll.
        rect.OnIntValueChanged += HandleOnIntValueChanged;
        HandleOnIntValueChanged(rect.CurrHorizontalStep, rect.CurrVerticalStep);
    }

    void Awake()
    {
        GameController.ActionUpdateCurrId += HandleUpdateCurrId;
    }
    
    /// <summary>
    /// Does a linear search for the pack id and scrolls to its index. A null id, or an id not in
    /// packIds, leaves the scroll where it is.
    /// </summary>
    void HandleUpdateCurrId(int? packId, int? levelId)
    {
        if (packId.HasValue)
        {
            for (int i = 0; i < packIds.Length; i++)
            {
                if (packIds[i] == packId.Value)
                {
                    rect.SetPosition(i, 1);
                    break;
                }
            }
        }
    }
    
    void HandleOnIntValueChanged(int horizontalStep, int verticalStep)
    {
        if (stars != null)
            stars.text = starStrings[horizontalStep];
        if (medals != null)
            medals.text = medalStrings[horizontalStep];
        if (packName != null)
            packName.text = nameStrings[horizontalStep];
        // The arrows grey out at the ends. With HorizontalSteps 4, step 0 disables left and step 3
        // disables right.
        leftButton.interactable = horizontalStep != 0;
        rightButton.interactable = horizontalStep != rect.HorizontalSteps - 1;
    }

    void OnDisable()
    {
        if(backButton != null)
            backButton.onClick.RemoveAllListeners();

        if(leftButton != null)
            leftButton.onClick.RemoveListener(GoLeft);
        if(rightButton != null)
            rightButton.onClick.RemoveListener(GoRight);

        rect.OnIntValueChanged -= HandleOnIntValueChanged;
    }
    
    void GenerateStrings()
    {
        for (int i = 0; i < packIds.Length; i++)
        {
            PackProgress progress = Progress.GetProgress(packIds[i]);
            PackInfo info = PacksInfo.GetInfo(packIds[i]);

            if (progress != null && info != null)
            {
                // Locked packs show "locked" instead of a star ratio, but the medal ratio is shown
                // either way. If progress or info is missing, the entry keeps its previous string.
                starStrings[i] = progress.IsOpen ? string.Format("{0} / {1}", progress.StarCount, info.StarCount) : "locked";
                medalStrings[i] = string.Format("{0} / {1}", progress.MedalCount, info.MedalCount);
                nameStrings[i] = string.Format("{0}", info.Name);
            }
        }
    }

    void GoLeft()
    {
        // GoLeft and GoRight do not clamp the new step. They rely on the arrow buttons being
        // disabled at the ends.
        rect.SetPosition(rect.CurrHorizontalStep - 1, 1);
    }

    void GoRight()
    {
        rect.SetPosition(rect.CurrHorizontalStep + 1, 1);
    }

    /// <summary>
    /// id is compared with the array index, not with the values in packIds. GoPack(2) scrolls to
    /// the third step, and an id outside 0..packIds.Length-1 does nothing.
    /// </summary>
    public void GoPack(int id)
    {
        for (int i = 0; i < packIds.Length; i++)
        {
            if (i == id)
            {
                rect.SetPosition(i, 1);
                break;
            }
        }
    }
}
