/// <summary>
/// Normal, the default, takes the flippers' input; Wait ignores it.
/// </summary>
public enum PIPlayerState
{
	Normal,
	Wait
}
