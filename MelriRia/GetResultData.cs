/*
 * Graph node whose Data output looks up the Name input in the owning display graph's current
 * result data each time it is read, giving null for an absent key.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace MelriRia
{
	[Category("SideExperience Display")]
	public sealed class GetResultData : FlowControlNode
	{
		protected override void RegisterPorts()
		{
			ValueInput<string> name = AddValueInput<string>("Name");
			AddValueOutput("Data", () => (base.graph as SideExperienceDisplayGraph).GetResultData(name.value));
		}
	}
}
