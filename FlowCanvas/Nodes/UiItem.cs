/*
 * Turns a tk2dUIItem's click, down and up events into flow outputs, each starting a fresh
 * Flow.New. On graph start the node subscribes to the current target and remembers it in
 * hookedItem, so a later start can unsubscribe that same item even if the target has changed.
 */
using UnityEngine;
using NodeCanvas.Framework;

using FlowCanvas.Nodes;

namespace FlowCanvas.Nodes{
	public sealed class UiItem : tk2dBase {
		public BBParameter<tk2dUIItem> target;
		private FlowCanvas.FlowOutput onClick;
		private FlowCanvas.FlowOutput onDown;
		private FlowCanvas.FlowOutput onUp;
		private tk2dUIItem hookedItem;
		
		protected override void RegisterPorts() {
			onClick = AddFlowOutput("On Click");
			onDown = AddFlowOutput("On Down");
			onUp = AddFlowOutput("On Up");
			AddValueOutput<tk2dUIItem>("UI Item", delegate {
				return target.value;
			});
		}
		
		public override void OnGraphStarted() {
			// Unhooking first prevents duplicate handlers when the graph starts more than once.
			if (hookedItem != null) {
				hookedItem.OnClick -= ClickHandler;
				hookedItem.OnDown -= DownHandler;
				hookedItem.OnUp -= UpHandler;
			}
			hookedItem = null;
			// With no target, the node stays unsubscribed.
			if (target.isNull) {
				return;
			}
			hookedItem = target.value;
			hookedItem.OnClick += ClickHandler;
			hookedItem.OnDown += DownHandler;
			hookedItem.OnUp += UpHandler;
		}
		
		private void ClickHandler() {
			onClick.Call(FlowCanvas.Flow.New);
		}
		
		private void DownHandler() {
			onDown.Call(FlowCanvas.Flow.New);
		}
		
		private void UpHandler() {
			onUp.Call(FlowCanvas.Flow.New);
		}
		
		public override string name {
			get {
				return string.Format("➥ {0} ({1})", base.name, target.isNull? "NULL" : target.value.name);
			}
		}
	}
}
