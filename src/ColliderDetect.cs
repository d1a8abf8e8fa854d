using System;
using UnityEngine;

/// <summary>
/// The events are private and not serialized, so they stay null unless this class assigns them; the
/// checks skip null events.
/// </summary>
public class ColliderDetect : MechanicBase
{
    private UnityEngine.Events.UnityEvent OnCollisionEnterEvent;

    private UnityEngine.Events.UnityEvent OnCollisionStayEvent;

    private UnityEngine.Events.UnityEvent OnCollisionExitEvent;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            if (OnCollisionEnterEvent != null) OnCollisionEnterEvent.Invoke();
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            if (OnCollisionStayEvent != null) OnCollisionStayEvent.Invoke();
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            if (OnCollisionExitEvent != null) OnCollisionExitEvent.Invoke();
        }
    }
}
