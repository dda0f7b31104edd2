/*
 * Graph node that passes Win Amount to the owning display graph's ReturnCurrentDisplay and then
 * continues on Out. The graph forwards only the first return of each display.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace MelriRia
{
	[Category("SideExperience Display")]
	public sealed class ReturnDisplay : FlowControlNode
	{
		protected override void RegisterPorts()
		{
			ValueInput<long> win = AddValueInput<long>("Win Amount");
			FlowOutput next = AddFlowOutput("Out");
			AddFlowInput("In", delegate(Flow f)
			{
				(base.graph as SideExperienceDisplayGraph).ReturnCurrentDisplay(win.value);
				next.Call(f);
			});
		}
	}
}
