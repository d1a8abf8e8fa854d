/*
 * Builds one indicator Image per horizontal step of a FixedScrollRect. While enabled it follows
 * OnIntValueChanged, giving the current step activeSprite and the rest passiveSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICounter : MonoBehaviour
{
    [SerializeField]
    private Sprite activeSprite;
    [SerializeField]
    private Sprite passiveSprite;

    [SerializeField]
    private Image[] images;

    [SerializeField]
    private FixedScrollRect rect;

    int prevStep;

    private void Awake()
    {
        // The inspector array is replaced; the images are made at runtime as children of this
        // object.
        images = new Image[rect.HorizontalSteps];

        for (int i = 0; i < rect.HorizontalSteps; i++)
        {
            GameObject g = new GameObject();
            Image im = g.AddComponent<Image>();

            g.transform.SetParent(gameObject.transform, false);
            im.sprite = passiveSprite;

            images[i] = im;
        }
    }

    private void OnEnable()
    {
        rect.OnIntValueChanged += HandleOnIntValueChanged;
        HandleOnIntValueChanged(rect.CurrHorizontalStep, rect.CurrVerticalStep);
    }

    private void OnDisable()
    {
        rect.OnIntValueChanged -= HandleOnIntValueChanged;
    }

    private void HandleOnIntValueChanged(int horizontalStep, int verticalStep)
    {
        // Only the horizontal step is used; it must be below HorizontalSteps or indexing throws.
        images[prevStep].sprite = passiveSprite;
        // prevStep starts at 0, so the first call resets image 0 before it marks the current step.
        prevStep = horizontalStep;
        images[prevStep].sprite = activeSprite;
    }
}
