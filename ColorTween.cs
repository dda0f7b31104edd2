/*
 * Tweens a color on the Target transform. ValueTween calls GetValueTarget first, which picks a
 * tk2dSprite, then a SpriteRenderer, and otherwise falls back to a detached TweenTargetValue that
 * starts at white. GetProperty then names the property to animate according to that choice.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public sealed class ColorTween : ValueTween<Color> {

	private ValueInput<Transform> target;
	private ValueInput<Color> color;
	private ValueInput<bool> isRelative;
	/// <summary>
	/// Set by GetValueTarget and read by GetProperty, so it holds only for the tween currently
	/// being built.
	/// </summary>
	private bool targetIsComponent = true;

	protected override void RegisterPorts() {
		target = AddValueInput<Transform>("Target");
		color = AddValueInput<Color>("Color");
		isRelative = AddValueInput<bool>("Is Relative");
		base.RegisterPorts();
	}

	protected override Color GetStartingValue() {
		return Color.white;
	}
	
	protected override object GetValueTarget(System.Action<Color> onValueChanged) {
		targetIsComponent = true;
		Transform targetTransform = target.value;
		tk2dSprite sprite = targetTransform.GetComponent<tk2dSprite>();
		if (sprite) {
			return sprite;
		}
		var spriteRenderer = targetTransform.GetComponent<SpriteRenderer>();
		if (spriteRenderer) {
			return spriteRenderer;
		}
		targetIsComponent = false;
		return new TweenTargetValue<Color>(Color.white, onValueChanged);
	}

	protected override AbstractTweenProperty GetProperty() {
		// "color" is the component's own property; "Value" is TweenTargetValue's property, whose
		// setter reports each change back.
		return new ColorTweenProperty(targetIsComponent ? "color" : "Value", color.value, isRelative.value);
	}
}
