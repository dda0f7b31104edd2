/*
 * Graph event node that SideExperienceDisplayGraph calls on each follow-up spin; Display starts a
 * new flow on its unnamed output.
 */
using UnityEngine;
using FlowCanvas;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace MelriRia
{
	[Category("SideExperience Display")]
	public sealed class DisplayFollowSpin : FlowCanvas.Nodes.EventNode
	{
		private FlowOutput m_Run;

		protected override void RegisterPorts()
		{
			m_Run = AddFlowOutput(string.Empty);
		}

		public void Display(ISpinResult spinResult)
		{
			m_Run.Call(new Flow());
		}
	}
}
