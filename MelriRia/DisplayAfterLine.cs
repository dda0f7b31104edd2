/*
 * Graph event node that the display graph calls for after-line wins. Display stores the stop-spin
 * flag, then starts a new flow on its unnamed output.
 */
using System;
using UnityEngine;
using FlowCanvas;
using ParadoxNotion;
using ParadoxNotion.Design;

namespace MelriRia
{
	[Category("SideExperience Display")]
	public sealed class DisplayAfterLine : FlowCanvas.Nodes.EventNode
	{
		private FlowOutput m_Run;

		private bool m_IsStopSpinPressed;

		protected override void RegisterPorts()
		{
			m_Run = AddFlowOutput(string.Empty);
			AddValueOutput("Stop Spin Pressed", () => m_IsStopSpinPressed);
		}

		public void Display(NodeSideExperienceWin win, bool isStopSpinPressed, Action<long> onWinEnd)
		{
			// Set before the flow call, so the "Stop Spin Pressed" output reads this call's flag.
			m_IsStopSpinPressed = isStopSpinPressed;
			m_Run.Call(new Flow());
		}
	}
}
