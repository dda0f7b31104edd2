/*
 * Tweens the Target transform's position through Tween's shared pipeline.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public sealed class PositionTween : Tween<Transform> {

	private ValueInput<Transform> target;
	private ValueInput<Vector3> position;
	private ValueInput<bool> isRelative;

	protected override void RegisterPorts() {
		target = AddValueInput<Transform>("Target");
		position = AddValueInput<Vector3>("Position");
		isRelative = AddValueInput<bool>("Is Relative");
		base.RegisterPorts();
	}

	protected override Transform GetTarget() {
		return target.value;
	}

	protected override AbstractTweenProperty GetProperty() {
		// Position and Is Relative are read each time the Tween output is evaluated, so each new
		// tween uses the current inputs.
		return new PositionTweenProperty(position.value, isRelative.value);
	}
}
