/*
 * A flow node with no value inputs: when In fires, the shared sound manager crosses in the spin
 * sound, and the same flow then passes on through Out.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class CrossInSpinSound : FlowControlNode
    {
        private AudioSource sound;
        
		public CrossInSpinSound() { }
 
        protected override void RegisterPorts()
        {
            var o	= AddFlowOutput("Out");
			
			AddFlowInput("In", (f) => {
                SoundManager.sharedManager().crossInSpinSound();
                o.Call (f);
            });
        }
    }
}
