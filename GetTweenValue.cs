/*
 * When In fires, reads the current value that ValueTween stored in the flow, caches it for the
 * Value output, then continues to Out.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public class GetTweenValue<T> : TweenBase where T : struct {
	private T value;
	
	protected override void RegisterPorts() {
		AddValueOutput<T>("Value", delegate {
			return value;
		});
		var next = AddFlowOutput("Out");
		AddFlowInput("In", delegate(Flow f) {
			// T must match the tween's value type; GetTweenValue<long> after an IntegerTween reads
			// 0.
			value = f.ReadParameter<T>(ValueTween<T>.TWEEN_VALUE_KEY);
			next.Call(f);
		});
	}
}
