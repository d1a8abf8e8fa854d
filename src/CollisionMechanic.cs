/*
 * Reports player contact as mechanic actions. Each of the four callbacks checks its own use flag
 * and the Player tag, then sends the MechanicType chosen for it in the Inspector, so one component
 * can report any mix of collision and trigger events.
 */
using UnityEngine;

public class CollisionMechanic : MechanicBase
{
    #region Inspector
    [SerializeField]
    private MechanicType typeCollisionEnter;
    [SerializeField]
    private MechanicType typeCollisionExit;
    
    [SerializeField]
    private bool useCollisionEnter;
    [SerializeField]
    private bool useCollisionExit;
	
	[SerializeField]
	private MechanicType typeTriggerExit;
    [SerializeField]
    private MechanicType typeTriggerEnter;
    [SerializeField]
    private bool useTriggerEnter;
    [SerializeField]
	private bool useTriggerExit;
    #endregion

    void OnCollisionEnter2D(Collision2D other)
    {
        if (useCollisionEnter && other.gameObject.tag.Equals("Player"))
        {
            SendAction(typeCollisionEnter);
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (useCollisionExit && other.gameObject.tag.Equals("Player"))
        {
            SendAction(typeCollisionExit);
        }
    }

    /// <summary>
    /// Trigger callbacks run only when one of the two colliders is a trigger, and collision
    /// callbacks only when neither is, so usually just one pair applies.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (useTriggerEnter && other.gameObject.tag.Equals("Player"))
        {
            SendAction(typeTriggerEnter);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (useTriggerExit && other.gameObject.tag.Equals("Player"))
        {
            SendAction(typeTriggerExit);
        }
    }
}
