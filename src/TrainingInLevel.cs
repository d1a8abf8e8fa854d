/*
 * A training hint that hides itself on Awake unless hideInStart is cleared, and removes itself for
 * good once the player input reports the start of targeting. The static i lets other code reach
 * it, and ShowIfNeed brings it back while it still exists.
 */
using UnityEngine;

public class TrainingInLevel : MonoBehaviour
{
    [SerializeField]
    PlayerBase player;
    [SerializeField]
    PlayerInput input;

    [SerializeField]
    bool checkStartTargeting;

    public static TrainingInLevel i;

    [SerializeField]
    bool hideInStart=true;

    void Awake()
    {
        i = this;
        // Awake has already run, so the targeting subscription stays active while the hint is
        // hidden.
        if(hideInStart)
        i.gameObject.SetActive(false);
        input.StartTargetingAction += HandleStartTargeting;

    }

    void OnDestroy()
    {
        i = null;
        input.StartTargetingAction -= HandleStartTargeting;
    }

  

    void HandleStartTargeting()
    {
        checkStartTargeting = true;
        Check();
    }

    void Check()
    {
        if (checkStartTargeting)
        {
            Destroy(this.gameObject);
        }
    }

    public void ShowIfNeed()
    {
        // Works on the registered instance rather than this one. After destruction, OnDestroy has
        // cleared i, so the call does nothing.
        if (i != null)
        {
            i.gameObject.SetActive(true);
        }
    }
}
