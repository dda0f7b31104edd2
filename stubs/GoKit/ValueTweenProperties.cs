// Stand-in for the GoKit tween engine's named-member tween properties (plug-in not shipped): int, long, float, Color and Vector2 values set by reflection.
using System;
using UnityEngine;

/// <summary>
/// Tweens a property or field of the target, found by name, so a property's setter runs on every
/// step; each value type says how it is read, added to and placed between its ends.
/// </summary>
public abstract class NamedValueTweenProperty<T> : AbstractTweenProperty
{
	private readonly string _propertyName;
	private readonly T _endValue;
	private MemberAccessor _accessor;
	protected T _start;
	protected T _end;

	protected NamedValueTweenProperty(string propertyName, T endValue, bool isRelative) : base(isRelative)
	{
		_propertyName = propertyName;
		_endValue = endValue;
	}

	protected abstract T read(object value);

	protected abstract T sum(T a, T b);

	protected abstract object between(float fraction);

	internal override void prepareForUse()
	{
		_accessor = new MemberAccessor(_ownerTween.target, _propertyName);
		if (!_accessor.isValid)
			return;
		T current = read(_accessor.get());
		T given = _isRelative ? sum(current, _endValue) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_accessor == null || !_accessor.isValid)
			return;
		_accessor.set(between(easedFraction(position)));
	}
}

/// <summary>Tweens an int property or field of the target by name, rounding to the nearest whole number.</summary>
public class IntTweenProperty : NamedValueTweenProperty<int>
{
	public IntTweenProperty(string propertyName, int endValue, bool isRelative = false) : base(propertyName, endValue, isRelative) { }

	protected override int read(object value) { return Convert.ToInt32(value); }

	protected override int sum(int a, int b) { return a + b; }

	protected override object between(float fraction) { return (int)Math.Round(_start + ((double)_end - _start) * fraction); }
}

/// <summary>Tweens a long property or field of the target by name, rounding to whole numbers.</summary>
public class LongTweenProperty : NamedValueTweenProperty<long>
{
	public LongTweenProperty(string propertyName, long endValue, bool isRelative = false) : base(propertyName, endValue, isRelative) { }

	protected override long read(object value) { return Convert.ToInt64(value); }

	protected override long sum(long a, long b) { return a + b; }

	// The change is scaled in double and added to the start, so large coin amounts stay exact.
	protected override object between(float fraction) { return _start + (long)Math.Round(((double)_end - _start) * fraction); }
}

/// <summary>Tweens a float property or field of the target by name.</summary>
public class FloatTweenProperty : NamedValueTweenProperty<float>
{
	public FloatTweenProperty(string propertyName, float endValue, bool isRelative = false) : base(propertyName, endValue, isRelative) { }

	protected override float read(object value) { return Convert.ToSingle(value); }

	protected override float sum(float a, float b) { return a + b; }

	protected override object between(float fraction) { return lerp(_start, _end, fraction); }
}

/// <summary>Tweens a Color property or field of the target by name (e.g. a sprite's "color").</summary>
public class ColorTweenProperty : NamedValueTweenProperty<Color>
{
	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false) : base(propertyName, endValue, isRelative) { }

	protected override Color read(object value) { return (Color)value; }

	protected override Color sum(Color a, Color b) { return add(a, b); }

	protected override object between(float fraction) { return lerp(_start, _end, fraction); }
}

/// <summary>Tweens a Vector2 property or field of the target by name.</summary>
public class Vector2TweenProperty : NamedValueTweenProperty<Vector2>
{
	public Vector2TweenProperty(string propertyName, Vector2 endValue, bool isRelative = false) : base(propertyName, endValue, isRelative) { }

	protected override Vector2 read(object value) { return (Vector2)value; }

	protected override Vector2 sum(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

	protected override object between(float fraction) { return new Vector2(lerp(_start.x, _end.x, fraction), lerp(_start.y, _end.y, fraction)); }
}
