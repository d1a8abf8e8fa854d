/// <summary>
/// Marks an app request as either pending or deleted.
/// </summary>
public enum FBAppRequestState
{
	Pending,
	Deleted
}
