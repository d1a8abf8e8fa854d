/// <summary>
/// Lists sign-in outcomes; None is zero, the default value.
/// </summary>
public enum SignInResult {
	None,
	InvalidEmail,
	Success
}
