/// <summary>
/// Lists the condition kinds, from time and jump through to flame and glove.
/// </summary>
public enum ConditionType
{
    time, jump, star, trump, punchbag, flag, banana, bubble, brick, flame, glove
}
