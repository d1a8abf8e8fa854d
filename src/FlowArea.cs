/*
 * Pushes every rigidbody inside the trigger, player or not, along this object's up axis with a
 * force of _speed each physics step.
 */
using UnityEngine;
using Sytatro;

public class FlowArea : MechanicBase
{
    [SerializeField]
    private float _speed=1f;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.rigidbody2D != null)
        {
            other.gameObject.rigidbody2D.AddForce(transform.up * _speed);
        }
    }
}
