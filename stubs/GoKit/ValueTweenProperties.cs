// Stand-in for the GoKit tween engine's named-member tween properties (plug-in not shipped): int, long, float, Color and Vector2 values set by reflection.
using System;
using UnityEngine;

/// <summary>
/// Tweens an int property or field of the target, found by name, so a property's setter runs on
/// every step. Values are rounded to the nearest whole number.
/// </summary>
public class IntTweenProperty : AbstractTweenProperty
{
	private readonly string _propertyName;
	private readonly int _endValue;
	private MemberAccessor _accessor;
	private int _start;
	private int _end;

	public IntTweenProperty(string propertyName, int endValue, bool isRelative = false) : base(isRelative)
	{
		_propertyName = propertyName;
		_endValue = endValue;
	}

	internal override void prepareForUse()
	{
		_accessor = new MemberAccessor(_ownerTween.target, _propertyName);
		if (!_accessor.isValid)
			return;
		int current = Convert.ToInt32(_accessor.get());
		int given = _isRelative ? current + _endValue : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_accessor == null || !_accessor.isValid)
			return;
		double value = _start + ((double)_end - _start) * easedFraction(position);
		_accessor.set((int)Math.Round(value));
	}
}

/// <summary>Tweens a long property or field of the target by name, rounding to whole numbers.</summary>
public class LongTweenProperty : AbstractTweenProperty
{
	private readonly string _propertyName;
	private readonly long _endValue;
	private MemberAccessor _accessor;
	private long _start;
	private long _end;

	public LongTweenProperty(string propertyName, long endValue, bool isRelative = false) : base(isRelative)
	{
		_propertyName = propertyName;
		_endValue = endValue;
	}

	internal override void prepareForUse()
	{
		_accessor = new MemberAccessor(_ownerTween.target, _propertyName);
		if (!_accessor.isValid)
			return;
		long current = Convert.ToInt64(_accessor.get());
		long given = _isRelative ? current + _endValue : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_accessor == null || !_accessor.isValid)
			return;
		// The change is scaled in double and added to the start, so large coin amounts stay exact.
		long change = (long)Math.Round(((double)_end - _start) * easedFraction(position));
		_accessor.set(_start + change);
	}
}

/// <summary>Tweens a float property or field of the target by name.</summary>
public class FloatTweenProperty : AbstractTweenProperty
{
	private readonly string _propertyName;
	private readonly float _endValue;
	private MemberAccessor _accessor;
	private float _start;
	private float _end;

	public FloatTweenProperty(string propertyName, float endValue, bool isRelative = false) : base(isRelative)
	{
		_propertyName = propertyName;
		_endValue = endValue;
	}

	internal override void prepareForUse()
	{
		_accessor = new MemberAccessor(_ownerTween.target, _propertyName);
		if (!_accessor.isValid)
			return;
		float current = Convert.ToSingle(_accessor.get());
		float given = _isRelative ? current + _endValue : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_accessor == null || !_accessor.isValid)
			return;
		_accessor.set(lerp(_start, _end, easedFraction(position)));
	}
}

/// <summary>Tweens a Color property or field of the target by name (e.g. a sprite's "color").</summary>
public class ColorTweenProperty : AbstractTweenProperty
{
	private readonly string _propertyName;
	private readonly Color _endValue;
	private MemberAccessor _accessor;
	private Color _start;
	private Color _end;

	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false) : base(isRelative)
	{
		_propertyName = propertyName;
		_endValue = endValue;
	}

	internal override void prepareForUse()
	{
		_accessor = new MemberAccessor(_ownerTween.target, _propertyName);
		if (!_accessor.isValid)
			return;
		Color current = (Color)_accessor.get();
		Color given = _isRelative ? add(current, _endValue) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_accessor == null || !_accessor.isValid)
			return;
		_accessor.set(lerp(_start, _end, easedFraction(position)));
	}
}

/// <summary>Tweens a Vector2 property or field of the target by name.</summary>
public class Vector2TweenProperty : AbstractTweenProperty
{
	private readonly string _propertyName;
	private readonly Vector2 _endValue;
	private MemberAccessor _accessor;
	private Vector2 _start;
	private Vector2 _end;

	public Vector2TweenProperty(string propertyName, Vector2 endValue, bool isRelative = false) : base(isRelative)
	{
		_propertyName = propertyName;
		_endValue = endValue;
	}

	internal override void prepareForUse()
	{
		_accessor = new MemberAccessor(_ownerTween.target, _propertyName);
		if (!_accessor.isValid)
			return;
		Vector2 current = (Vector2)_accessor.get();
		Vector2 given = _isRelative ? new Vector2(current.x + _endValue.x, current.y + _endValue.y) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_accessor == null || !_accessor.isValid)
			return;
		float t = easedFraction(position);
		_accessor.set(new Vector2(lerp(_start.x, _end.x, t), lerp(_start.y, _end.y, t)));
	}
}
