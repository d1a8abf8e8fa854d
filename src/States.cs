/*
 * Lists movement states, from flying and targeting to portal and cannon phases.
 */
using System.Linq.Expressions;


public enum States
{
    Fly,
    Targeting,
    TapAreaMovement,
    FlyUp,
    PortalEnter,
    PortalHide,
    PortalExit,
    CannonAiming,
    CannonFly,
    Sticked,
}
