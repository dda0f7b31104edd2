/*
 * A flow node with no value inputs: when In fires, the shared sound manager stops the spin sound,
 * and the same flow then continues through Out.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class StopSpinSound : FlowControlNode
    {
		public StopSpinSound() { }
 
        protected override void RegisterPorts()
        {
            var outFlow	= AddFlowOutput("Out");
			
			AddFlowInput("In", (f) => {
                SoundManager.sharedManager().stopSpinSound();
                outFlow.Call (f);
            });
        }
    }
}
