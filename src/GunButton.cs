/*
 * Fires the linked gun when this sprite is released as a button; Fire does nothing if no player is
 * loaded.
 */
using UnityEngine;

public class GunButton : SpriteBase {

    [SerializeField]
    Gun _gun;

    protected override void OnUpAsButton ()
    {
        base.OnUpAsButton ();

        if (_gun != null) {
            _gun.Fire();
        }
    }

}
