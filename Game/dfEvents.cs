using UnityEngine;


//--------------------------------
// 1. Control Events
//--------------------------------

/// <summary>
/// Used for most events where the only information relevant to the listener is which 
/// control triggered the event
/// </summary>
[dfEventCategory("General")]
public delegate void ControlCallbackHandler(dfControl control);

/// <summary>
/// Various delegates for events related to property changes
/// </summary>
[dfEventCategory("Child Controls")]
public delegate void ChildControlEventHandler(dfControl container, dfControl child);

/// <summary>
/// sender is a plain object so non-control sources can raise value changes.
/// </summary>
[dfEventCategory("Properties")]
public delegate void ValueChangedEventHandler<T>(object sender, T value);

/// <summary>
/// Unlike ValueChangedEventHandler, the source here is always a control.
/// </summary>
[dfEventCategory("Properties")]
public delegate void PropertyChangedEventHandler<T>(dfControl control, T value);

[dfEventCategory("Focus")]
public delegate void FocusEventHandler(dfControl control, dfFocusEventArgs args);

//--------------------------------
// 2. Mouse Events
//--------------------------------

[dfEventCategory("Mouse Input")]
public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);

/// <summary>
/// The constraint lets one handler type serve every gesture class while keeping the concrete
/// gesture type.
/// </summary>
public delegate void dfGestureEventHandler<T>(T gesture) where T : dfGestureBase;

// Multitouch events

[dfEventCategory("Mouse Input")]
public delegate void ControlMultiTouchEventHandler(dfControl control, dfTouchEventArgs touchData);

//--------------------------------
// 3. Keyboard Events
//--------------------------------

[dfEventCategory("Keyboard Input")]
public delegate void KeyPressHandler(dfControl control, dfKeyEventArgs keyEvent);

//--------------------------------
// 4. Drag and Drop
//--------------------------------

[dfEventCategory("Drag and Drop")]
public delegate void DragEventHandler(dfControl control, dfDragEventArgs dragEvent);
