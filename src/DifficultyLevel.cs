/// <summary>
/// Duel is a two-player match; the others are the AI levels of training. The names are shown to
/// the player and sent to analytics, so they must not change.
/// </summary>
public enum DifficultyLevel
{
	Duel,
	Normal,
	Hard,
	Pro
}
