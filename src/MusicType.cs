/// <summary>
/// The mood of a minigame's music; MusicPlayer picks the track and the game-set track by it.
/// </summary>
public enum MusicType
{
	None,
	Fun,
	Danger,
	Assault,
	Compete
}
