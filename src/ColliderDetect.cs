/*
 * Forwards Player-tagged 2D collision enter, stay and exit callbacks to three UnityEvents wired in
 * the Inspector; no mechanic action is sent.
 */
using System;
using UnityEngine;

public class ColliderDetect : MechanicBase
{
    [SerializeField]
    private UnityEngine.Events.UnityEvent OnCollisionEnterEvent;

    [SerializeField]
    private UnityEngine.Events.UnityEvent OnCollisionStayEvent;

    [SerializeField]
    private UnityEngine.Events.UnityEvent OnCollisionExitEvent;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            if (OnCollisionEnterEvent != null) OnCollisionEnterEvent.Invoke();
        }
    }

    /// <summary>
    /// Unity calls this every physics step while the contact lasts, so the stay event can fire many
    /// times per touch.
    /// </summary>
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
