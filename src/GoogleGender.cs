/*
 * Names a gender value, where Unknown is the zero default.
 */
using Facebook.MiniJSON;

public enum GoogleGender
{
	Unknown,
	Male,
	Female
}
