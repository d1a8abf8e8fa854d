/*
 * Drives the base class's color animation from the scroll rect's horizontal normalized position,
 * and listens to its scroll events only while enabled.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIColorAnimatedScrollRect : ColorAnimatedImageBase
{
    [SerializeField]
    private ScrollRect rect;

    private UnityAction<Vector2> valueChangedListener;

    private void OnEnable()
    {
        // The listener is built once and kept, so OnDisable removes the same delegate instance
        // that OnEnable added.
        if (valueChangedListener == null)
        {
            valueChangedListener = x => UpdateColor();
        }
        rect.onValueChanged.AddListener(valueChangedListener);
        UpdateColor();
    }

    private void OnDisable()
    {
        rect.onValueChanged.RemoveListener(valueChangedListener);
    }

    private void UpdateColor()
    {
        Set(rect.horizontalNormalizedPosition);
    }
}
