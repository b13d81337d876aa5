/// <summary>
/// Phases of a PI match. Start lasts one frame before Playing; StopGameRoutine goes back to Prepare.
/// </summary>
public enum PILogicState
{
	Prepare,
	Start,
	Playing
}
