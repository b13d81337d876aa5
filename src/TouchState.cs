/// <summary>
/// What a touch does in a region this frame, as InputUtility reports it. Began, TouchDown, Touch,
/// ClickedDown and Press are other names of Begin: a touch that started this frame.
/// </summary>
public enum TouchState
{
	Begin,
	Hold,
	Release,
	Disabled,
	Began = Begin,
	TouchDown = Begin,
	Touch = Begin,
	ClickedDown = Begin,
	Press = Begin
}
