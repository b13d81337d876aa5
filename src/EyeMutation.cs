/// <summary>
/// A customization of a character's eyes. Only held by CharacterConfiguration; no variant is named yet.
/// </summary>
public enum EyeMutation
{
}
