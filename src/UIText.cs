/*
 * Caches the Text on this GameObject in Awake and lets subclasses set its string through a
 * write-only property.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIText : MonoBehaviour
{
    private Text text;

    protected virtual void Awake()
    {
        text = gameObject.GetComponent<Text>();
    }

    protected string Text
    {
        set
        {
            if (text != null)
            {
                text.text = value;
            }
        }
    }
}
