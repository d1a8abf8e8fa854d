/*
 * Extends a toggled object so that setting its state also swaps which of two serialized objects is
 * active.
 */
using UnityEngine;

public class GameObjectToggledObject : ToggledObjectBase {

    [SerializeField]
    GameObject gameObjectOn;

    [SerializeField]
    GameObject gameObjectOff;

    public override ToggleState State {
        get {
            return base.State;
        }
        protected set {
            base.State = value;

            // Off shows gameObjectOff and every other state shows gameObjectOn; both objects must
            // be assigned.
            if (value == ToggleState.Off) {
                gameObjectOn.SetActive(false);
                gameObjectOff.SetActive(true);
            }
            else {
                gameObjectOn.SetActive(true);
                gameObjectOff.SetActive(false);
            }
        }
    }
}
