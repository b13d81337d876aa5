/// <summary>
/// Buttons reported to analytics by name.
/// </summary>
public enum ButtonPress
{
	Rematch
}
