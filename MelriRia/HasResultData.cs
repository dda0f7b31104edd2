/*
 * Graph node that branches on whether the owning display graph holds result data under Name. On
 * True it copies the value into Data before continuing, so downstream nodes read the fresh value.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace MelriRia
{
	[Category("SideExperience Display")]
	public sealed class HasResultData : FlowControlNode
	{
		/// <summary>
		/// Keeps the last value found; a False pass leaves the previous value in place.
		/// </summary>
		private object m_Data;

		protected override void RegisterPorts()
		{
			ValueInput<string> name = AddValueInput<string>("Name");
			AddValueOutput("Data", () => m_Data);
			FlowOutput _true = AddFlowOutput("True");
			FlowOutput _false = AddFlowOutput("False");
			AddFlowInput("In", delegate(Flow f)
			{
				SideExperienceDisplayGraph graph = base.graph as SideExperienceDisplayGraph;
				if (graph.HasResultData(name.value))
				{
					m_Data = graph.GetResultData(name.value);
					_true.Call(f);
				}
				else
				{
					_false.Call(f);
				}
			});
		}
	}
}
