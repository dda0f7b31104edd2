// Stand-in for the GoKit tween engine's Transform tween properties (plug-in not shipped): position, scale, rotation, Euler angles, shake and path following.
using System;
using UnityEngine;

/// <summary>Tweens the world (or local) position of a Transform target.</summary>
public class PositionTweenProperty : AbstractTweenProperty
{
	private readonly Vector3 _endValue;
	private readonly bool _snapping;
	/// <summary>Set by localPositionTo: the local position is tweened instead of the world one.</summary>
	internal bool useLocalPosition;

	private Transform _transform;
	private Vector3 _start;
	private Vector3 _end;

	/// <param name="relative">endValue is an offset from where the target is when the tween starts.</param>
	/// <param name="snapping">Every value set is rounded to whole units.</param>
	public PositionTweenProperty(Vector3 endValue, bool relative = false, bool snapping = false) : base(relative)
	{
		_endValue = endValue;
		_snapping = snapping;
	}

	internal override void prepareForUse()
	{
		_transform = targetTransform;
		if (_transform == null)
			return;
		Vector3 current = useLocalPosition ? _transform.localPosition : _transform.position;
		Vector3 given = _isRelative ? add(current, _endValue) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_transform == null)
			return;
		Vector3 value = lerp(_start, _end, easedFraction(position));
		if (_snapping)
			value = new Vector3((float)Math.Round(value.x), (float)Math.Round(value.y), (float)Math.Round(value.z));
		if (useLocalPosition)
			_transform.localPosition = value;
		else
			_transform.position = value;
	}
}

/// <summary>Tweens the local scale of a Transform target.</summary>
public class ScaleTweenProperty : AbstractTweenProperty
{
	private readonly Vector3 _endValue;
	private Transform _transform;
	private Vector3 _start;
	private Vector3 _end;

	public ScaleTweenProperty(Vector3 endValue, bool isRelative = false) : base(isRelative)
	{
		_endValue = endValue;
	}

	internal override void prepareForUse()
	{
		_transform = targetTransform;
		if (_transform == null)
			return;
		Vector3 current = _transform.localScale;
		Vector3 given = _isRelative ? add(current, _endValue) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_transform != null)
			_transform.localScale = lerp(_start, _end, easedFraction(position));
	}
}

/// <summary>
/// Tweens the rotation of a Transform target through its Euler angles, so a relative (0, 0, 1080)
/// turns it three full times.
/// </summary>
public class RotationTweenProperty : AbstractTweenProperty
{
	private readonly Vector3 _endValue;
	private readonly bool _useLocalRotation;
	private Transform _transform;
	private Vector3 _start;
	private Vector3 _end;

	public RotationTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalRotation = false) : base(isRelative)
	{
		_endValue = endValue;
		_useLocalRotation = useLocalRotation;
	}

	internal override void prepareForUse()
	{
		_transform = targetTransform;
		if (_transform == null)
			return;
		Vector3 current = _useLocalRotation ? _transform.localEulerAngles : _transform.eulerAngles;
		Vector3 given = _isRelative ? add(current, _endValue) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_transform == null)
			return;
		Vector3 value = lerp(_start, _end, easedFraction(position));
		if (_useLocalRotation)
			_transform.localEulerAngles = value;
		else
			_transform.eulerAngles = value;
	}
}

/// <summary>Tweens the Euler angles of a Transform target (world, or local when asked).</summary>
public class EulerAnglesTweenProperty : RotationTweenProperty
{
	public EulerAnglesTweenProperty(Vector3 endValue, bool isRelative = false, bool useLocalEulers = false) : base(endValue, isRelative, useLocalEulers)
	{
	}
}

/// <summary>
/// Shakes a Transform's position or Euler angles around the value it had at the start: every
/// frameMod-th step adds a random offset of up to the magnitude on each axis, shrinking as the
/// (eased) tween goes on, and the end puts the original value back.
/// </summary>
public class ShakeTweenProperty : AbstractTweenProperty
{
	private static readonly System.Random _random = new System.Random();

	private readonly Vector3 _shakeMagnitude;
	private readonly GoShakeType _shakeType;
	private readonly int _frameMod;
	private readonly bool _useLocalProperties;
	private Transform _transform;
	private Vector3 _original;
	private int _steps;

	public ShakeTweenProperty(Vector3 shakeMagnitude, GoShakeType shakeType, int frameMod = 1, bool useLocalProperties = false) : base(false)
	{
		_shakeMagnitude = shakeMagnitude;
		_shakeType = shakeType;
		_frameMod = Math.Max(1, frameMod);
		_useLocalProperties = useLocalProperties;
	}

	internal override void prepareForUse()
	{
		_transform = targetTransform;
		if (_transform == null)
			return;
		_original = read();
		_steps = 0;
	}

	internal override void tick(float position)
	{
		if (_transform == null)
			return;
		if (position >= _ownerTween.duration || position <= 0f)
		{
			write(_original);
			return;
		}
		if (_steps++ % _frameMod != 0)
			return;
		// The shake fades out as the ease goes on; with the Punch ease the punch curve itself is the
		// strength, so it flares up first and dies down.
		float eased = easedFraction(position);
		float strength = _ownerTween.easeType == GoEaseType.Punch ? Math.Abs(eased) : 1f - eased;
		Vector3 offset = new Vector3(
			randomSigned() * _shakeMagnitude.x * strength,
			randomSigned() * _shakeMagnitude.y * strength,
			randomSigned() * _shakeMagnitude.z * strength);
		write(add(_original, offset));
	}

	private static float randomSigned()
	{
		lock (_random)
			return (float)(_random.NextDouble() * 2.0 - 1.0);
	}

	private Vector3 read()
	{
		if (_shakeType == GoShakeType.Eulers)
			return _useLocalProperties ? _transform.localEulerAngles : _transform.eulerAngles;
		return _useLocalProperties ? _transform.localPosition : _transform.position;
	}

	private void write(Vector3 value)
	{
		if (_shakeType == GoShakeType.Eulers)
		{
			if (_useLocalProperties)
				_transform.localEulerAngles = value;
			else
				_transform.eulerAngles = value;
		}
		else
		{
			if (_useLocalProperties)
				_transform.localPosition = value;
			else
				_transform.position = value;
		}
	}
}

/// <summary>
/// Moves a Transform target along a GoSpline at even speed. A relative path's nodes are offsets
/// from where the target starts; a from-tween runs the path backwards.
/// </summary>
public class PositionPathTweenProperty : AbstractTweenProperty
{
	private readonly GoSpline _path;
	private readonly bool _useLocalPosition;
	private Transform _transform;
	private Vector3 _offset;

	public PositionPathTweenProperty(GoSpline path, bool isRelative = false, bool useLocalPosition = false, GoLookAtType lookAtType = GoLookAtType.None, Transform lookTarget = null) : base(isRelative)
	{
		_path = path;
		_useLocalPosition = useLocalPosition;
	}

	internal override void prepareForUse()
	{
		_transform = targetTransform;
		if (_transform == null || _path == null)
			return;
		_path.buildPath();
		_offset = _isRelative ? (_useLocalPosition ? _transform.localPosition : _transform.position) : Vector3.zero;
	}

	internal override void tick(float position)
	{
		if (_transform == null || _path == null)
			return;
		float t = easedFraction(position);
		if (isFrom)
			t = 1f - t;
		Vector3 value = add(_path.getPointOnPath(t), _offset);
		if (_useLocalPosition)
			_transform.localPosition = value;
		else
			_transform.position = value;
	}
}
