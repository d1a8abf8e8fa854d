using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A toggle that hides scenery while it is on, by setting the static HidingObjects.IsVisible.
/// </summary>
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
            // This lambda is a new delegate, not the one added in OnEnable, so RemoveListener does
            // not detach that one.
            toggle.onValueChanged.RemoveListener((value) => { PressToggle(value); });
        }
    }

    void PressToggle(bool value)
    {
        HidingObjects.IsVisible = !value;
    }
}
