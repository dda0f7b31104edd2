// Stand-in for the GoKit tween engine's GoTweenConfig (plug-in not shipped): the properties, timing, ease and handlers a GoTween is built from.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings for GoTweens. The chaining methods add a property or change a setting and return the
/// config itself. A tween copies what it needs when it is built.
/// </summary>
public class GoTweenConfig
{
	private readonly List<AbstractTweenProperty> _tweenProperties = new List<AbstractTweenProperty>();

	public int id;
	public float delay;
	/// <summary>Number of passes; -1 repeats for ever.</summary>
	public int iterations = 1;
	public GoLoopType loopType = GoLoopType.RestartFromBeginning;
	public GoEaseType easeType = GoEaseType.Linear;
	internal bool isFrom;

	internal Action<AbstractGoTween> onBeginHandler;
	internal Action<AbstractGoTween> onUpdateHandler;
	internal Action<AbstractGoTween> onCompleteHandler;

	internal List<AbstractTweenProperty> tweenProperties
	{
		get { return _tweenProperties; }
	}

	/// <summary>Tweens the (world) position of a Transform target.</summary>
	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new PositionTweenProperty(endValue, isRelative));
	}

	/// <summary>Tweens the local position of a Transform target.</summary>
	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		PositionTweenProperty property = new PositionTweenProperty(endValue, isRelative);
		property.useLocalPosition = true;
		return addTweenProperty(property);
	}

	/// <summary>Tweens the local scale of a Transform target.</summary>
	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new ScaleTweenProperty(endValue, isRelative));
	}

	/// <summary>Tweens the local scale of a Transform target to the same value on every axis.</summary>
	public GoTweenConfig scale(float endValue, bool isRelative = false)
	{
		return addTweenProperty(new ScaleTweenProperty(new Vector3(endValue, endValue, endValue), isRelative));
	}

	/// <summary>Tweens the (world) rotation of a Transform target through Euler angles.</summary>
	public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new RotationTweenProperty(endValue, isRelative));
	}

	/// <summary>Moves a Transform target along a spline.</summary>
	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false, bool useLocalPosition = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null)
	{
		return addTweenProperty(new PositionPathTweenProperty(path, isRelative, useLocalPosition, lookAtType, lookTarget));
	}

	/// <summary>Tweens a colour of the target's material (Material, Renderer or its GameObject).</summary>
	public GoTweenConfig materialColor(Color endValue, string propertyName = "_Color", bool isRelative = false)
	{
		return addTweenProperty(new MaterialColorTweenProperty(endValue, propertyName, isRelative));
	}

	/// <summary>Tweens a vector of the target's material (Material, Renderer or its GameObject).</summary>
	public GoTweenConfig materialVector(Vector4 endValue, string propertyName, bool isRelative = false)
	{
		return addTweenProperty(new MaterialVectorTweenProperty(endValue, propertyName, isRelative));
	}

	/// <summary>Tweens a Color property or field of the target by name.</summary>
	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		return addTweenProperty(new ColorTweenProperty(propertyName, endValue, isRelative));
	}

	/// <summary>Tweens an int property or field of the target by name.</summary>
	public GoTweenConfig intProp(string propertyName, int endValue, bool isRelative = false)
	{
		return addTweenProperty(new IntTweenProperty(propertyName, endValue, isRelative));
	}

	/// <summary>Tweens a float property or field of the target by name.</summary>
	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		return addTweenProperty(new FloatTweenProperty(propertyName, endValue, isRelative));
	}

	public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProperty)
	{
		if (tweenProperty != null)
			_tweenProperties.Add(tweenProperty);
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig setIterations(int iterations)
	{
		this.iterations = iterations;
		return this;
	}

	public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	/// <summary>The given values become where the target starts, its current ones where it ends.</summary>
	public GoTweenConfig setIsFrom()
	{
		isFrom = true;
		return this;
	}

	public GoTweenConfig onBegin(Action<AbstractGoTween> onBegin)
	{
		onBeginHandler = onBegin;
		return this;
	}

	public GoTweenConfig onUpdate(Action<AbstractGoTween> onUpdate)
	{
		onUpdateHandler = onUpdate;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}

	/// <summary>A new config with the same settings, handlers and properties.</summary>
	public GoTweenConfig clone()
	{
		GoTweenConfig copy = new GoTweenConfig();
		copy._tweenProperties.AddRange(_tweenProperties);
		copy.id = id;
		copy.delay = delay;
		copy.iterations = iterations;
		copy.loopType = loopType;
		copy.easeType = easeType;
		copy.isFrom = isFrom;
		copy.onBeginHandler = onBeginHandler;
		copy.onUpdateHandler = onUpdateHandler;
		copy.onCompleteHandler = onCompleteHandler;
		return copy;
	}
}
