// Stand-in for the GoKit tween engine's material tween properties (plug-in not shipped): a named colour or vector of a material.
using System;
using UnityEngine;

/// <summary>Finds the material a material tween works on: the target itself, or its renderer's.</summary>
internal static class GoMaterialTarget
{
	public static Material of(object target)
	{
		Material material = target as Material;
		if (material != null)
			return material;
		Renderer renderer = target as Renderer;
		if (renderer == null)
		{
			Component component = target as Component;
			if (component != null)
				renderer = component.GetComponent<Renderer>();
			GameObject gameObject = target as GameObject;
			if (gameObject != null)
				renderer = gameObject.GetComponent<Renderer>();
		}
		return renderer != null ? renderer.material : null;
	}
}

/// <summary>Tweens a colour of a material by shader property name (GoTweenConfig.materialColor, Material.colorTo).</summary>
internal class MaterialColorTweenProperty : AbstractTweenProperty
{
	private readonly Color _endValue;
	private readonly string _propertyName;
	private Material _material;
	private Color _start;
	private Color _end;

	public MaterialColorTweenProperty(Color endValue, string propertyName, bool isRelative) : base(isRelative)
	{
		_endValue = endValue;
		_propertyName = propertyName;
	}

	internal override void prepareForUse()
	{
		_material = GoMaterialTarget.of(_ownerTween.target);
		if (_material == null)
			return;
		Color current = _material.GetColor(_propertyName);
		Color given = _isRelative ? add(current, _endValue) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_material != null)
			_material.SetColor(_propertyName, lerp(_start, _end, easedFraction(position)));
	}
}

/// <summary>Tweens a vector of a material by shader property name (GoTweenConfig.materialVector).</summary>
internal class MaterialVectorTweenProperty : AbstractTweenProperty
{
	private readonly Vector4 _endValue;
	private readonly string _propertyName;
	private Material _material;
	private Vector4 _start;
	private Vector4 _end;

	public MaterialVectorTweenProperty(Vector4 endValue, string propertyName, bool isRelative) : base(isRelative)
	{
		_endValue = endValue;
		_propertyName = propertyName;
	}

	internal override void prepareForUse()
	{
		_material = GoMaterialTarget.of(_ownerTween.target);
		if (_material == null)
			return;
		Vector4 current = _material.GetVector(_propertyName);
		Vector4 given = _isRelative ? add(current, _endValue) : _endValue;
		_start = isFrom ? given : current;
		_end = isFrom ? current : given;
	}

	internal override void tick(float position)
	{
		if (_material != null)
			_material.SetVector(_propertyName, lerp(_start, _end, easedFraction(position)));
	}
}
