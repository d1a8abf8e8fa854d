/*
 * A switch that flips on every trigger contact. It forces its linked ventilations on when turned
 * On and off when turned Off, then updates its sprite. Start registers it with each non-null
 * ventilation through AttachSwitch.
 */
using UnityEngine;

namespace Sytatro
{
[RequireComponent(typeof(Sytatro.Render.PackedSprite))]
[RequireComponent(typeof(Collider2D))]
public class VentilationToggle : Toggle
{
    [SerializeField]
    private Ventilation[] _ventilations;

    void Start()
    {
        AttachToVentilation();
    }

    void AttachToVentilation()
    {
        if(_ventilations!=null)
        {
            foreach(Ventilation _ventilation in _ventilations)
            {
                if(_ventilation!=null)
                {
                    _ventilation.AttachSwitch(this);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Any collider flips the switch. The starting State is the serialized one, which is Off
        // unless changed in the inspector.
        switch(State)
        {
            case (States.On): 
                State = States.Off;
                if (_ventilations != null)
                {
                    SetVentilationsState(false);
                }
                break;
            case (States.Off): 
                State = States.On;
                if (_ventilations != null)
                {
                    SetVentilationsState(true);
                }
                break;
        }
        SetStateImage();
    }

    void SetVentilationsState(bool onState)
    {
        // Null entries are skipped; the caller has already ruled out a null array.
        foreach (Ventilation _ventilation in _ventilations)
        {
            if(_ventilation!=null)
            {
                if (onState)
                {
                    _ventilation.ForceOn();
                }
                else
                {
                    _ventilation.ForceOff();
                }
            }
        }
    }
}
}
