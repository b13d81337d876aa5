/// <summary>
/// The two otters; the names match their Spine skins.
/// </summary>
public enum CharacterKind
{
	Ladybomb,
	Bomberjack
}
