/// <summary>
/// The two characters; the names match their Spine skins.
/// </summary>
public enum CharacterKind
{
	Ladybomb,
	Bomberjack
}
