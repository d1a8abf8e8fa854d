/*
 * The sprite swaps to offSprite when a Player-tagged body touches it. When that body leaves,
 * hideMech is destroyed, showMech is enabled and this component removes itself, so the exit runs
 * once.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class BananaType1 : MonoBehaviour {

    [SerializeField] private Sprite offSprite;
    [SerializeField] private CollisionMechanic hideMech;
    [SerializeField] private CollisionMechanic showMech;

    private void OnEnable() {
        
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (!collision.gameObject.tag.Equals("Player")) {
            return;
        }
        gameObject.GetComponent<SpriteRenderer>().sprite = offSprite;
    }

    private void OnCollisionExit2D(Collision2D collision) {
        if (!collision.gameObject.tag.Equals("Player")) {
            return;
        }
        Destroy(hideMech);
        showMech.enabled = true;
        Destroy(this);
    }

}
