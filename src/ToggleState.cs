/// <summary>
/// Names a two-way toggle; On is zero, the default.
/// </summary>
public enum ToggleState {
	On,
	Off
}
