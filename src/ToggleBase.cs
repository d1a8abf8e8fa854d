/*
 * Mirrors a toggled object's state on a switch: whenever that object raises StateAction, it swaps
 * the sprite and sets the animator's isOn flag. It also invokes serialized events when the player
 * enters or leaves its trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class ToggleBase : Sytatro.XBehaviour
{
    [SerializeField]
    Sprite OnSprite;

    [SerializeField]
    Sprite OffSprite;

    [SerializeField]
    Animator animator;

    [SerializeField]
    UnityEvent OnTriggerEnter;

    [SerializeField]
    UnityEvent OnTriggerExit;

    [SerializeField]
    ToggledObjectBase obj;

    [SerializeField]
    SpriteRenderer spriteRend;
    
    /// <summary>
    /// Write-only: it stores nothing and only updates the visuals, showing any state other than On
    /// as off.
    /// </summary>
    ToggleState State {
        set {
            if (spriteRend != null) {
                spriteRend.sprite = value == ToggleState.On ? OnSprite : OffSprite;
            }
            if (animator != null) {
                animator.SetBool("isOn", value == ToggleState.On);
            }
        }
    }

    void OnEnable()
    {
        // Without a serialized spriteRend, this object's own renderer is used, which may be null.
        if (spriteRend == null) spriteRend = GetComponent<SpriteRenderer>();

        if (obj != null) {
            // Subscribing here and unsubscribing in OnDisable keeps disabled switches from
            // reacting to state changes.
            obj.StateAction += StateHandler;
        }
    }

    void OnDisable()
    {
        if (obj != null) {
            obj.StateAction -= StateHandler;
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Player")) {
            OnTriggerEnter.Invoke();
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag.Equals("Player")) {
            OnTriggerExit.Invoke();
        }
    }

    void StateHandler(ToggleState state)
    {
        State = state;
    }
}
