/// <summary>
/// The three rows a burger is stacked on.
/// </summary>
public enum SBLogicRow
{
	Left,
	Center,
	Right
}
