/*
 * A switch that flips on every trigger contact and drives the linked cannons: On puts them in
 * automatic mode and Off puts them in by-hand mode, after which the sprite is updated. In Start it
 * hands itself to each non-null cannon through AttachToggle.
 */
using UnityEngine;

namespace Sytatro
{
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(Sytatro.Render.PackedSprite))]
public class CannonToggle : Toggle
{
    [SerializeField]
    private Cannon[] _cannons;

    void Start()
    {
        AttachToCannon();
    }

    void AttachToCannon()
    {
        if(_cannons!=null)
        {
            foreach(Cannon _cannon in _cannons)
            {
                if(_cannon!=null)
                {
                    _cannon.AttachToggle(this);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Any collider flips the switch, not only the player's. From the default Off state, the
        // first contact makes the cannons automatic.
        switch(State)
        {
            case (States.On): 
                State = States.Off;
                if (_cannons != null)
                {
                    SetCannonMode(false);
                }
                break;
            case (States.Off): 
                State = States.On;
                if (_cannons != null)
                {
                    SetCannonMode(true);
                }
                break;
        }
        SetStateImage();
    }

    void SetCannonMode(bool isAutomatic)
    {
        // Null slots in the array are skipped; the caller has already checked the array itself for
        // null.
        foreach (Cannon _cannon in _cannons)
        {
            if (_cannon != null)
            {
                if (isAutomatic)
                {
                    _cannon.SetAutomaticMode();
                }
                else
                {
                    _cannon.SetByHandMode();
                }
            }
        }
    }
}
}
