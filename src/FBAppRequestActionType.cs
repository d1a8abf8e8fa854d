/// <summary>
/// Names app request actions: send, ask for, turn, or undefined.
/// </summary>
public enum FBAppRequestActionType
{
	Send,AskFor,Turn,Undefined
}
