// Stand-in for the GoKit tween engine's enums (plug-in not shipped): ease, loop, shake, look-at and state kinds.
using System;

/// <summary>The ease curves a tween can follow; every one maps to a Penner equation in GoEasing.</summary>
public enum GoEaseType
{
	Linear,
	SineIn, SineOut, SineInOut,
	QuadIn, QuadOut, QuadInOut,
	CubicIn, CubicOut, CubicInOut,
	QuartIn, QuartOut, QuartInOut,
	QuintIn, QuintOut, QuintInOut,
	ExpoIn, ExpoOut, ExpoInOut,
	CircIn, CircOut, CircInOut,
	ElasticIn, ElasticOut, ElasticInOut,
	BackIn, BackOut, BackInOut,
	BounceIn, BounceOut, BounceInOut,
	/// <summary>Moves out to the end value and settles back on the start with a fading wobble.</summary>
	Punch
}

/// <summary>How a tween with more than one iteration repeats.</summary>
public enum GoLoopType
{
	/// <summary>Every iteration starts again from the start value.</summary>
	RestartFromBeginning,
	/// <summary>Odd iterations run forward, even ones run back.</summary>
	PingPong,
	/// <summary>Every iteration goes to the end value and back again.</summary>
	BounceOnce
}

/// <summary>Which transform value a shake disturbs.</summary>
public enum GoShakeType
{
	Position,
	Eulers
}

/// <summary>Where a path-following target turns to face while it moves (callers only ask for none).</summary>
public enum GoLookAtType
{
	None
}

/// <summary>The life state of a tween.</summary>
public enum GoTweenState
{
	Running,
	Paused,
	Complete,
	Destroyed
}
