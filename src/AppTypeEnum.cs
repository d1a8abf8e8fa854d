/// <summary>
/// Distinguishes paid, free-to-play and lite builds; Paid is the zero default.
/// </summary>
public enum AppTypeEnum
{
	Paid,
	FreeToPlay,
	Lite
}
