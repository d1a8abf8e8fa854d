/*
 * Sends WinPoint once the player has stayed inside the trigger longer than maxTime. Entering or
 * leaving resets the timer, and the send flag keeps it from sending twice.
 */
using UnityEngine;

public class FinalPoint : MechanicBase
{
    #region Inspector
    [SerializeField]
    private float maxTime = 3;
    #endregion

    private float currTime;
    private bool send;

    void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Player") && !send)
        {
            // Each stay callback adds one physics step, so the default 3 s with 0.02 s steps needs
            // about 150 callbacks.
            currTime += Time.fixedDeltaTime;
            if (currTime > maxTime)
            {
                send = true;
                SendAction(MechanicType.WinPoint);
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Player"))
        {
            currTime = 0;
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Player"))
        {
            currTime = 0;
        }
    }
}
