/// <summary>
/// What sits on the swipe zone; None, the default, until a bomb is placed.
/// </summary>
public enum SBFItem
{
	None,
	Bomb
}
