// Stand-in for the DF-GUI kit's event-argument, gesture, render, touch and tween types. They are
// only named by the kit's delegates and interfaces (dfEvents.cs, dfInterfaceCommon.cs,
// dfPlayableMovement.cs), so they are empty here.

public class dfFocusEventArgs
{
}

public class dfMouseEventArgs
{
}

public class dfTouchEventArgs
{
}

public class dfKeyEventArgs
{
}

public class dfDragEventArgs
{
}

public class dfGestureBase
{
}

public class dfList<T>
{
}

public class dfRenderData
{
}

public class dfTouchInfo
{
}

public class dfTweenPlayableBase
{
}
