/// <summary>
/// The mode a match is played in. The names are sent to analytics as they are.
/// </summary>
public enum MainMode
{
	TwoPlayers,
	Training,
	Duel,
	Tutorial
}
