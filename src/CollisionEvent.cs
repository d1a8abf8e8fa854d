/*
 * Invokes OnCollisionEnterEvent on every 2D collision that begins, or only on collisions with a
 * Player-tagged object when onlyForPlayer is set.
 */
using UnityEngine;

public class CollisionEvent : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.Events.UnityEvent OnCollisionEnterEvent;
    [SerializeField]
    private bool onlyForPlayer;

    public void OnCollisionEnter2D(Collision2D other)
    {
        if (onlyForPlayer)
        {
            if (other.gameObject.tag.Equals("Player"))
            {
                OnCollisionEnterEvent.Invoke();
            }
        }
        else
        {
            OnCollisionEnterEvent.Invoke();
        }
    }
}
