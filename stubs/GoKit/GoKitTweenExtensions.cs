// Stand-in for the GoKit tween engine's GoKitTweenExtensions (plug-in not shipped): one-call tweens of a Transform or Material, started at once through Go.to.
using System;
using UnityEngine;

/// <summary>Shortcuts that build a one-property tween and hand it to Go straight away.</summary>
public static class GoKitTweenExtensions
{
	public static GoTween positionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(new PositionTweenProperty(endValue, isRelative)));
	}

	public static GoTween localPositionTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		PositionTweenProperty property = new PositionTweenProperty(endValue, isRelative);
		property.useLocalPosition = true;
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(property));
	}

	public static GoTween scaleTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().scale(endValue, isRelative));
	}

	public static GoTween scaleTo(this Transform self, float duration, float endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().scale(endValue, isRelative));
	}

	/// <summary>The target starts at endValue and scales back to the scale it has now.</summary>
	public static GoTween scaleFrom(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.from(self, duration, new GoTweenConfig().scale(endValue, isRelative));
	}

	public static GoTween rotationTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(new RotationTweenProperty(endValue, isRelative)));
	}

	public static GoTween rotationTo(this Transform self, float duration, Quaternion endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(new RotationTweenProperty(endValue.eulerAngles, isRelative)));
	}

	public static GoTween localRotationTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(new RotationTweenProperty(endValue, isRelative, true)));
	}

	public static GoTween eulerAnglesTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(new EulerAnglesTweenProperty(endValue, isRelative)));
	}

	public static GoTween localEulerAnglesTo(this Transform self, float duration, Vector3 endValue, bool isRelative = false)
	{
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(new EulerAnglesTweenProperty(endValue, isRelative, true)));
	}

	public static GoTween shake(this Transform self, float duration, Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		return Go.to(self, duration, new GoTweenConfig().addTweenProperty(new ShakeTweenProperty(shakeMagnitude, shakeType, frameMod, useLocalProperties)));
	}

	/// <summary>Tweens the material colour with the given shader property name.</summary>
	public static GoTween colorTo(this Material self, float duration, Color endValue, string colorName = "_Color")
	{
		return Go.to(self, duration, new GoTweenConfig().materialColor(endValue, colorName));
	}
}
