using System;
using UnityEngine;

public enum dfFillDirection
{
	Horizontal,
	Vertical
}

/// <summary>
/// Describes the possible orientations for certain controls
/// which are oriented to draw their children in a specific
/// direction or arrangement.
/// </summary>
public enum dfControlOrientation
{
	Horizontal,
	Vertical
}

public enum dfVerticalAlignment
{

	Top,

	Middle,

	Bottom

}

/// <summary>
/// Listed row by row, so the value is row*3 + column. Example: MiddleRight is 1*3 + 2 = 5.
/// </summary>
public enum dfPivotPoint
{
	TopLeft,
	TopCenter,
	TopRight,
	MiddleLeft,
	MiddleCenter,
	MiddleRight,
	BottomLeft,
	BottomCenter,
	BottomRight
}

public enum dfClippingMethod
{
	Software,
	Shader
}

public enum dfDragDropState
{
	None,
	Dragging,
	Dropped,
	Denied,
	Cancelled,
	/// <summary>
	/// Used when a drag ends with no drop target, as opposed to Cancelled.
	/// </summary>
	CancelledNoTarget
}

public enum dfGestureState
{
	None,
	Possible,
	Began,
	Changed,
	Ended,
	Cancelled,
	Failed
}

/// <summary>
/// Describes the behavior of a progress bar or other similar control when
/// it is resized
/// </summary>
public enum dfProgressFillMode
{

	/// <summary>
	/// When the control dimensions are outside those specified by the
	/// background image, stretch the background image to fill the 
	/// entire container.
	/// </summary>
	Stretch,

	/// <summary>
	/// When the control dimensions are outside those specified by the background
	/// sprite, repeat the background image as a pattern to fill the entire
	/// container. The background image will be clipped as necessary.
	/// </summary>
	Fill

}



public enum dfMobileKeyboardTrigger
{

	/// <summary>
	/// Do not attempt to automatically display the virtual keyboard;
	/// the application must manually handle showing and hiding the
	/// virtual keyboard.
	/// </summary>
	Manual,

	ShowOnFocus,

	ShowOnClick

}

/// <summary>
/// Flags can combine. FlipHorizontal | FlipVertical is 3 and flips both axes.
/// </summary>
[Flags]
public enum dfSpriteFlip
{
	None = 0,

	FlipHorizontal = 1,

	FlipVertical = 2

}
