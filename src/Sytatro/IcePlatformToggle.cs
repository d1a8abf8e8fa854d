/*
 * A switch that flips on every trigger contact. It freezes its linked ice platforms when turned On
 * and unfreezes them when turned Off, then refreshes its sprite. Start registers it with each
 * non-null platform through AttachToggle.
 */
using UnityEngine;

namespace Sytatro
{
[RequireComponent(typeof(Collider2D))]
[RequireComponent(typeof(Sytatro.Render.PackedSprite))]
public class IcePlatformToggle : Toggle
{
    [SerializeField]
    private IcePlatform[] _icePlatforms;

    void Start()
    {
        AttachToIcePlatform();
    }

    void AttachToIcePlatform()
    {
        if(_icePlatforms!=null)
        {
            foreach(IcePlatform _icePlatform in _icePlatforms)
            {
                if(_icePlatform!=null)
                {
                    _icePlatform.AttachToggle(this);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // Any collider flips the switch, and the starting State set in the inspector decides which
        // action the first contact performs.
        switch(State)
        {
            case (States.On): 
                State = States.Off;
                if (_icePlatforms != null)
                {
                    SetFreezeState(false);
                }
                break;
            case (States.Off): 
                State = States.On;
                if (_icePlatforms != null)
                {
                    SetFreezeState(true);
                }
                break;
        }
        SetStateImage();
    }

    void SetFreezeState(bool freezeState)
    {
        // Empty array slots are skipped, so an array with gaps still updates the remaining
        // platforms.
        foreach (IcePlatform _icePlatform in _icePlatforms)
        {
            if (_icePlatform != null)
            {
                if (freezeState)
                {
                    _icePlatform.Freeze();
                }
                else
                {
                    _icePlatform.UnFreeze();
                }
            }
        }
    }
}
}
