/*
 * Base for platform mechanics. A static event shared by all instances announces mechanic types,
 * and each enabled instance hears Player state changes through StateHandler.
 */
using UnityEngine;

public class MechanicBase : SpriteBase
{
    public static event System.Action<MechanicType> MechanicAction;

    /// <summary>
    /// Overrides must call the base so the subscription is added here and removed in OnDisable.
    /// </summary>
    protected virtual void OnEnable()
    {
        Sytatro.Player.StateAction += StateHandler;
    }

    protected virtual void OnDisable()
    {
        Sytatro.Player.StateAction -= StateHandler;
    }

    protected virtual void StateHandler(States prev, States curr)
    {
    }

    protected void SendAction(MechanicType type)
    {
        if (MechanicAction != null)
        {
            MechanicAction(type);
        }
    }
}
