/*
 * Declares anchor flags, tween playback enums and a tween notification delegate. dfAnchorStyle
 * values are bit flags; All combines Top, Bottom, Left and Right into 15, excluding the centring
 * and proportional flags.
 */
using System;
using UnityEngine;

[Flags]
public enum dfAnchorStyle
{
	Top = 1,
	Bottom = 2,
	Left = 4,
	Right = 8,
	All = Top | Left | Bottom | Right,
	CenterHorizontal = 64,
	CenterVertical = 128,
	Proportional = 256,
	None = 0 // No anchor
}

public enum dfPlayDirection
{
	Forward,
	Reverse
}

public enum dfTweenLoopType
{
	Once,
	Loop,
	PingPong
}

public enum dfTweenState
{
	Stopped,
	Paused,
	Playing,
	Started
}

[dfEventCategory("Animation Events")]
public delegate void TweenNotification(dfTweenPlayableBase sender);
