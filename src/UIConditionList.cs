/*
 * Fills root with one prefab instance per condition of the current level's DayMode. The rows are
 * built when the list is enabled and built again on every level start.
 */
using UnityEngine;

public class UIConditionList : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;
    [SerializeField]
    private RectTransform root;

    private void OnEnable()
    {
        GameController.StartLevelAction += HandleStartLevel;
        if (GameController.CurrLevelInfo != null)
        {
            UpdateUI(GameController.CurrLevelInfo.DayMode.Conditions.ToArray());

        }
        else
        {
            UpdateUI(null);
        }
    }

    private void OnDisable()
    {
        GameController.StartLevelAction -= HandleStartLevel;
    }

    // A level started (or restarted) while the list is shown: its rows are built again from zero.
    private void HandleStartLevel(int packId, int levelId, bool isDay)
    {
        // The pack, level and day arguments are not used; CurrLevelInfo is read directly and must
        // not be null here.
        UpdateUI(GameController.CurrLevelInfo.DayMode.Conditions.ToArray());
    }

    private void UpdateUI(ConditionInfo[] infoList)
    {
        // Old rows are cleared first, so a null list leaves root empty.
        UIHelp.DeleteAllChild(root);

        if (infoList == null)
        {
            return;
        }

        for (int i = 0; i < infoList.Length; i++)
        {
            GameObject g = UIHelp.Create(prefab, root);

            // An instance whose prefab lacks UICondition stays as a plain, unfilled child.
            UICondition cond = g.GetComponent<UICondition>();

            if (cond != null)
            {
                cond.Show(infoList[i]);
            }
        }
    }
}
