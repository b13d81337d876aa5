/// <summary>
/// Where a minigame reads its input from. Default and Auto are one value, 0, meaning "as the
/// platform says", so an unset field behaves as Default.
/// </summary>
public enum InputMode
{
	Default,
	Auto = Default,
	Touches,
	Mouse
}
