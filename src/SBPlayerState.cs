/// <summary>
/// Normal, the default, takes taps; Wait ignores them. SBLogic calls the same state Ready.
/// </summary>
public enum SBPlayerState
{
	Normal,
	Ready = Normal,
	Wait
}
