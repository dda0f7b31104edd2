// Stand-in for the GoKit tween engine's AbstractTweenProperty (plug-in not shipped): one value of a tween's target that moves from a start to an end value.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// One tweened value. prepareForUse reads the start (and works out the end) when the owning tween
/// starts; tick sets the value for a position in one pass of the tween.
/// </summary>
public abstract class AbstractTweenProperty
{
	private protected bool _isRelative;
	private protected GoTween _ownerTween;
	private bool _hasOwnEase;
	private Func<float, float, float, float, float> _ownEase;

	private protected AbstractTweenProperty(bool isRelative)
	{
		_isRelative = isRelative;
	}

	/// <summary>A copy of this property that belongs to the given tween.</summary>
	internal AbstractTweenProperty copyFor(GoTween owner)
	{
		AbstractTweenProperty copy = (AbstractTweenProperty)MemberwiseClone();
		copy._ownerTween = owner;
		return copy;
	}

	/// <summary>Gives this property its own ease, used instead of the tween's.</summary>
	public void setEaseType(GoEaseType easeType)
	{
		_hasOwnEase = true;
		_ownEase = GoEasing.GoEaseFunctions.get(easeType);
	}

	internal abstract void prepareForUse();

	internal abstract void tick(float position);

	private protected float easedFraction(float position)
	{
		return _hasOwnEase ? _ownerTween.easedFraction(position, _ownEase) : _ownerTween.easedFraction(position);
	}

	private protected bool isFrom
	{
		get { return _ownerTween.isFrom; }
	}

	/// <summary>The Transform of the target (a Transform, another component or a GameObject).</summary>
	private protected Transform targetTransform
	{
		get
		{
			object target = _ownerTween.target;
			Transform transform = target as Transform;
			if (transform != null)
				return transform;
			Component component = target as Component;
			if (component != null)
				return component.transform;
			GameObject gameObject = target as GameObject;
			if (gameObject != null)
				return gameObject.transform;
			return null;
		}
	}

	private protected static float lerp(float from, float to, float t)
	{
		return from + (to - from) * t;
	}

	private protected static Vector3 lerp(Vector3 from, Vector3 to, float t)
	{
		return new Vector3(lerp(from.x, to.x, t), lerp(from.y, to.y, t), lerp(from.z, to.z, t));
	}

	private protected static Vector3 add(Vector3 a, Vector3 b)
	{
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	private protected static Color lerp(Color from, Color to, float t)
	{
		return new Color(lerp(from.r, to.r, t), lerp(from.g, to.g, t), lerp(from.b, to.b, t), lerp(from.a, to.a, t));
	}

	private protected static Color add(Color a, Color b)
	{
		return new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
	}

	private protected static Vector4 lerp(Vector4 from, Vector4 to, float t)
	{
		return new Vector4(lerp(from.x, to.x, t), lerp(from.y, to.y, t), lerp(from.z, to.z, t), lerp(from.w, to.w, t));
	}

	private protected static Vector4 add(Vector4 a, Vector4 b)
	{
		return new Vector4(a.x + b.x, a.y + b.y, a.z + b.z, a.w + b.w);
	}

	/// <summary>
	/// Reads and writes a property or field of the target by name, so a property's setter runs on
	/// every step of the tween.
	/// </summary>
	internal sealed class MemberAccessor
	{
		private readonly object _target;
		private readonly PropertyInfo _property;
		private readonly FieldInfo _field;

		public MemberAccessor(object target, string name)
		{
			_target = target;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type type = target == null ? null : target.GetType(); type != null && _property == null && _field == null; type = type.BaseType)
			{
				_property = type.GetProperty(name, flags | BindingFlags.DeclaredOnly);
				if (_property == null)
					_field = type.GetField(name, flags | BindingFlags.DeclaredOnly);
			}
			if (_property == null && _field == null)
				Debug.LogError("GoKit: " + (target == null ? "null target" : target.GetType().Name) + " has no property or field named " + name);
		}

		public bool isValid
		{
			get { return _property != null || _field != null; }
		}

		public object get()
		{
			if (_property != null)
				return _property.GetValue(_target, null);
			if (_field != null)
				return _field.GetValue(_target);
			return null;
		}

		public void set(object value)
		{
			Type memberType = _property != null ? _property.PropertyType : (_field != null ? _field.FieldType : null);
			if (memberType == null)
				return;
			// An int tween on a long member (or the like) is converted to the member's type.
			if (value != null && memberType != value.GetType() && value is IConvertible && typeof(IConvertible).IsAssignableFrom(memberType))
				value = Convert.ChangeType(value, memberType);
			if (_property != null)
				_property.SetValue(_target, value, null);
			else
				_field.SetValue(_target, value);
		}
	}
}
