/// <summary>
/// None is 0 and thus the default for an unset FBState.
/// </summary>
public enum FBState
{
	None,Login,Logout,User
}
