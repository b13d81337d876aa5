/// <summary>
/// A customization of a character's cheeks. Only held by CharacterConfiguration; no variant is named yet.
/// </summary>
public enum CheekMutation
{
}
