/*
 * Tweens an integer from Start Value to End Value through a detached TweenTargetValue, whose
 * changes go back to ValueTween so it can emit On Value.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public sealed class IntegerTween : ValueTween<int> {
	private ValueInput<int> end;
	private ValueInput<int> start;
	private FlowOutput onValueChanged;
	private TweenTargetValue<int> target;

	
	protected override void RegisterPorts() {
		start = AddValueInput<int>("Start Value");
		end = AddValueInput<int>("End Value");
		base.RegisterPorts();
	}
	
	protected override int GetStartingValue() {
		return target.Value;
	}
	
	protected override object GetValueTarget(System.Action<int> onValueChanged) {
		target = new TweenTargetValue<int>(start.value, onValueChanged);
		return target;
	}
	
	protected override AbstractTweenProperty GetProperty() {
		// Animates the holder's "Value" property toward End Value, passing true where ColorTween
		// passes its Is Relative input.
		return new IntTweenProperty("Value", end.value, true);
	}
}
