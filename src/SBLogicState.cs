/// <summary>
/// Phases of a burger match. Start builds both boards in one frame and moves on to Playing, the
/// only state in which burgers stack.
/// </summary>
public enum SBLogicState
{
	Prepare,
	Start,
	Playing,
	Ended
}
