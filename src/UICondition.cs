/*
 * Shows one level condition as a row: Show stores the ConditionInfo, looks up its description for
 * the sprite and name, and writes the current count against the target; while enabled,
 * LevelStatistic.Update events refresh that count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICondition : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Text text;

    private ConditionInfo info;
    private ConditionDescription description;

    private string formatString { get { return "{0} : {1} / {2}"; } }

    public void Show(ConditionInfo info)
    {
        if (info == null)
        {
            // A null info removes the whole row instead of showing an empty one.
            Destroy(gameObject);
            return;
        }

        this.info = info;

        description = ConditionDescriptionList.Get(info.Type);
        UpdateValue(info.Type, LevelStatistic.Get(info.Type));
        UpdateStatic(description);
    }

    private void OnEnable()
    {
        LevelStatistic.Update += UpdateValue;
        // On an enable before Show has run, info is null, so only the subscription happens.
        if (info != null)
        {
            UpdateValue(info.Type, LevelStatistic.Get(info.Type));
        }
    }

    private void OnDisable()
    {
        LevelStatistic.Update -= UpdateValue;
    }

    private void UpdateStatic(ConditionDescription description)
    {
        if (description == null)
        {
            return;
        }

        if(image!=null)
        {
            image.sprite = description.Sprite;
        }
    }

    /// <summary>
    /// type is the changed condition type; updates for other types are ignored. Needs Show to have
    /// run so description is set.
    /// </summary>
    private void UpdateValue(object type, int value)
    {
        if (info != null && type.Equals(info.Type) && text != null)
        {
            // For example, a description named Coins with value 2 and target 5 gives "Coins : 2 /
            // 5".
            text.text = string.Format(formatString, description.Name, value, info.Value);
        }
    }
}
