/// <summary>
/// Names the four profile image sizes, using lowercase member names.
/// </summary>
public enum FacebookProfileImageSize {
	large,
	normal,
	small,
	square
}
