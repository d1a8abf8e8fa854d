/*
 * Links one toggle to HidingObjects.IsVisible: while the toggle is on the objects are hidden, and
 * switching it off shows them. The listener is added on enable and removed on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIHidingObjects : MonoBehaviour
{
    [SerializeField]
    Toggle toggle;

    void OnEnable()
    {
        if (toggle != null)
        {
            toggle.onValueChanged.AddListener((value) => { PressToggle(toggle.isOn); });
        }
    }

    void OnDisable()
    {
        if (toggle != null)
        {
            toggle.onValueChanged.RemoveAllListeners();
        }
    }

    void PressToggle(bool value)
    {
        HidingObjects.IsVisible = !value;
    }
}
