/*
 * A scroll tutorial hint that removes scrollObj and itself once a pointer drag moves far enough.
 */
using UnityEngine;

public class TrainingScroll : MonoBehaviour
{
    [SerializeField]
    GameObject scrollObj;
    [SerializeField]
    float minScroll = 1f;

    void Awake()
    {
        OnMouseEvents.OnPointerDrag += HandleOnPointerDrag;
    }

    void OnDestroy()
    {
        OnMouseEvents.OnPointerDrag -= HandleOnPointerDrag;

    }

    void HandleOnPointerDrag()
	{
        // The squared length is compared, so minScroll is a squared distance: a value of 4 needs a
        // drag longer than 2 world units.
        if (OnMouseEvents.MouseWorldDelta.sqrMagnitude > minScroll)
        {
            Destroy(scrollObj);
            // Only this component is destroyed, which still runs OnDestroy and removes the drag
            // subscription.
            Destroy(this);
        }
    }

    
}
