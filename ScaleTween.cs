/*
 * Tweens the Target transform's scale through Tween's shared pipeline.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public sealed class ScaleTween : Tween<Transform> {
	
	private ValueInput<Transform> target;
	private ValueInput<Vector3> scale;
	private ValueInput<bool> isRelative;
	
	protected override void RegisterPorts() {
		target = AddValueInput<Transform>("Target");
		scale = AddValueInput<Vector3>("Scale");
		isRelative = AddValueInput<bool>("Is Relative");
		base.RegisterPorts();
	}
	
	protected override Transform GetTarget() {
		return target.value;
	}
	
	protected override AbstractTweenProperty GetProperty() {
		// Scale and Is Relative are read each time the Tween output is evaluated, not when the
		// ports are registered.
		return new ScaleTweenProperty(scale.value, isRelative.value);
	}
}
