/*
 * Base for nodes that tween a property of a target object. Each read of the Tween output builds a
 * new GoTween: it takes the config, adds the subclass's property, wires begin, update and complete
 * callbacks to flow outputs that share one Flow, and stores the target in that Flow for
 * GetTweenTarget.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public abstract class Tween<T> : TweenBase
{
	public const string TWEEN_TARGET_KEY = "__tt__";
	protected abstract T GetTarget();
	protected abstract AbstractTweenProperty GetProperty();

	protected override void RegisterPorts() {
		var duration = AddValueInput<float>("Duration");
		var config = AddValueInput<GoTweenConfig>("Config");
		var onBegin = AddFlowOutput("On Begin");
		var onUpdate = AddFlowOutput("On Update");
		var onComplete = AddFlowOutput("On Complete");
		
		AddValueOutput<GoTween>("Tween", delegate {
			GoTweenConfig conf = config.value;
			if (!config.isConnected) {
				// An unconnected input returns the same stored config on every read, so a copy
				// keeps each tween's properties and callbacks off it.
				conf = conf.clone();
			}
			conf.addTweenProperty(GetProperty());

			// The callbacks capture this variable, not a copy, so the parameter written below is
			// seen when they fire.
			Flow f = new Flow();
			conf.onBegin(delegate(AbstractGoTween _t) {
				onBegin.Call(f);
			});
			conf.onUpdate(delegate(AbstractGoTween _t) {
				onUpdate.Call(f);
			});
			conf.onComplete(delegate(AbstractGoTween _t) {
				onComplete.Call(f);
			});
			var target = GetTarget();
			GoTween tween = new GoTween(target, duration.value, conf);
			// Written after the callbacks are registered but before the tween can fire them.
			f.WriteParameter(TWEEN_TARGET_KEY, target);
			return tween;
		});
	}
}
