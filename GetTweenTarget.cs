/*
 * When In fires, reads the target that Tween stored in the flow, caches it for the Target output,
 * then continues to Out.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public class GetTweenTarget<T> : TweenBase where T : Component {
	private T value;
	
	protected override void RegisterPorts() {
		AddValueOutput<T>("Target", delegate {
			return value;
		});
		var next = AddFlowOutput("Out");
		AddFlowInput("In", delegate(Flow f) {
			// T must match the tween's target type, or null is read.
			value = f.ReadParameter<T>(Tween<T>.TWEEN_TARGET_KEY);
			next.Call(f);
		});
	}
}
