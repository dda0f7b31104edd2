/*
 * Adds a position property to an incoming tween config and passes it on.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;


public sealed class PositionConfig : TweenBase
{
    protected override void RegisterPorts ()
    {
		var config = AddValueInput<GoTweenConfig> ("Config");
		var pos = AddValueInput<Vector3> ("Position");
		var relative = AddValueInput<bool> ("Is Relative");

		AddValueOutput<GoTweenConfig> ("Config", delegate {
			// The property goes onto the incoming config object itself, and that object is
			// returned, so chained config nodes add their properties to one shared object.
			var ret = config.value;
			ret.addTweenProperty(new PositionTweenProperty(pos.value, relative.value));
			return ret;
			});
    }
}
