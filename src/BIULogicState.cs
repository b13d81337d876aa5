/// <summary>
/// Phases of a BlowItUp match. Blows count only while Playing; Prepare, the default, is the time
/// before StartGameRoutine.
/// </summary>
public enum BIULogicState
{
	Prepare,
	Playing,
	Ended
}
