/// <summary>
/// A customization of a character's colors. Only held by CharacterConfiguration; no variant is named yet.
/// </summary>
public enum ColorMutation
{
}
