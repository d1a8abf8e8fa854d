/*
 * Sets this RectTransform's width and/or height to the parent's size times an integer scale, once
 * on enable and again on every ScreenEvent.ResolutionChange. A scale of 2 doubles the parent size,
 * and 0 collapses the axis. The parent must have a RectTransform.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    [ExecuteInEditMode, RequireComponent(typeof(RectTransform))]
    [AddComponentMenu("Layout/Parent Size Fitter", 141)]
    public class ParentSizeFilter : MonoBehaviour
    {

        [SerializeField]
        bool m_followHorizontal;
        [SerializeField]
        int m_horizontalScale;

        [SerializeField]
        bool m_followVertical;
        [SerializeField]
        int m_verticalScale;

        void OnEnable()
        {
            ScreenEvent.ResolutionChange += UpdateScale;
            UpdateScale();
        }

        void OnDisable()
        {
            ScreenEvent.ResolutionChange -= UpdateScale;
        }

        void UpdateScale()
        {
            RectTransform rect = GetComponent<RectTransform>();
            RectTransform parentRect = transform.parent.GetComponent<RectTransform>();

            // Each axis is independent; an axis not followed keeps its size.
            if (m_followHorizontal)
            {
                rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, parentRect.rect.width * m_horizontalScale);
            }

            if (m_followVertical)
            {
                rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, parentRect.rect.height * m_verticalScale);
            }
        }
    }
}
