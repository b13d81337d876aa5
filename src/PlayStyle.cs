/// <summary>
/// The ways a minigame is played, as MinigameProgress counts them. Solo and Versus are the names
/// MatchManager records a finished game under: a match against the AI is Training and a match of
/// two players is TwoPlayers.
/// </summary>
public enum PlayStyle
{
	Arcade,
	Training,
	TwoPlayers,
	Solo = Training,
	Versus = TwoPlayers
}
