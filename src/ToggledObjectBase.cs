using UnityEngine;

/// <summary>
/// Mechanic with an on/off state that a ToggleBase shows. isOn is the start state, applied in
/// Start; State raises StateAction whenever it changes, and once when it is first applied.
/// </summary>
public class ToggledObjectBase : MechanicBase
{
    public event System.Action<ToggleState> StateAction;

    [SerializeField]
    protected bool isOn = true;

    // null until the first set, so the start state always reaches the listeners
    ToggleState? state;

    public virtual ToggleState State
    {
        get
        {
            return state ?? (isOn ? ToggleState.On : ToggleState.Off);
        }
        protected set
        {
            if (state == value)
            {
                return;
            }
            state = value;
            if (StateAction != null)
            {
                StateAction(value);
            }
        }
    }

    protected virtual void Start()
    {
        State = isOn ? ToggleState.On : ToggleState.Off;
    }

    public void SwitchOn()
    {
        State = ToggleState.On;
    }

    public void SwitchOff()
    {
        State = ToggleState.Off;
    }
}
