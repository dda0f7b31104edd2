/*
 * Long-integer counterpart of IntegerTween: a TweenTargetValue seeded with Start Value is animated
 * toward End Value, with each change reported to ValueTween.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public sealed class LongTween : ValueTween<long> {
	private ValueInput<long> end;
	private ValueInput<long> start;
	private FlowOutput onValueChanged;
	private TweenTargetValue<long> target;
	
	protected override void RegisterPorts() {
		start = AddValueInput<long>("Start Value");
		end = AddValueInput<long>("End Value");
		base.RegisterPorts();
	}
	
	protected override long GetStartingValue() {
		// The target here is set by GetValueTarget when the Tween output is built, before any On
		// Begin callback can call this.
		return target.Value;
	}
	
	protected override object GetValueTarget(System.Action<long> onValueChanged) {
		target = new TweenTargetValue<long>(start.value, onValueChanged);
		return target;
	}
	
	protected override AbstractTweenProperty GetProperty() {
		return new LongTweenProperty("Value", end.value, true);
	}
}
