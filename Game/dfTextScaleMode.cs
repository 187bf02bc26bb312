/// <summary>
/// Declares three text scaling options, None, ControlSize and ScreenResolution, numbered 0 to 2.
/// </summary>
public enum dfTextScaleMode
{

	None,

	ControlSize,

	ScreenResolution

}
