/// <summary>
/// Lists player states, from Static through jumping and flying to Dead and Winner.
/// </summary>
public enum PlayerState
{
    Static,Targeting, PowerTargeting, Jump, PowerJump,BubbleFly,InsideGun,Fall, Dead,Winner
}
