/*
 * Base for tweens that animate a plain value rather than an object property. Each read of the
 * Tween output builds a new GoTween with callbacks that share one Flow, and each change of the
 * value is written into that Flow under TWEEN_VALUE_KEY before On Value fires, so GetTweenValue
 * can read it.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;

public abstract class ValueTween<T> : TweenBase where T : struct {

	public const string TWEEN_VALUE_KEY = "__ttv__";

	protected abstract T GetStartingValue();
	protected abstract object GetValueTarget(System.Action<T> onValueChanged);
	protected abstract AbstractTweenProperty GetProperty();
	
	protected override void RegisterPorts() {
		var duration = AddValueInput<float>("Duration");
		var config = AddValueInput<GoTweenConfig>("Config");
		var onBegin = AddFlowOutput("On Begin");
		var onValue = AddFlowOutput("On Value");
		var onUpdate = AddFlowOutput("On Update");
		var onComplete = AddFlowOutput("On Complete");

		AddValueOutput<GoTween>("Tween", delegate {
			GoTweenConfig conf = config.value;
			if (!config.isConnected) {
				conf = conf.clone();
			}
			Flow f = new Flow();
			
			conf.onBegin(delegate(AbstractGoTween _t) {
				// Seeds the parameter so readers on On Begin see the start value before any change
				// has been reported.
				f.WriteParameter(TWEEN_VALUE_KEY, GetStartingValue());
				onBegin.Call(f);
			});
			conf.onUpdate(delegate(AbstractGoTween _t) {
				onUpdate.Call(f);
			});
			conf.onComplete(delegate(AbstractGoTween _t) {
				onComplete.Call(f);
			});
			// Called before GetProperty because subclasses set state here that GetProperty and
			// GetStartingValue later read, such as ColorTween's target choice or IntegerTween's
			// holder.
			var target = GetValueTarget(delegate(T val) {
				f.WriteParameter(TWEEN_VALUE_KEY, val);
				onValue.Call(f);
			});
			conf.addTweenProperty(GetProperty());
			GoTween tween = new GoTween(target, duration.value, conf);
			return tween;
		});
	}
}
