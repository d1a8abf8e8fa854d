/// <summary>
/// Lists game mechanic kinds; None is zero, the default for an unset value.
/// </summary>
public enum MechanicType {
	None, BubbleFan, Fan, Cannon, Enemy, CannonPush, Banana, WinPoint, Kill, Star, Trampline, NoBouncyTouch, BouncyTouch, VelocityIsZero, TapScreen, IceTouching, BreakBox, BreakStill, GloveTouch, FlameTouch, FlagTouch, PunchTouch, BananaBreak
}
