/*
 * A flow node: when In fires, the shared sound manager crosses in the Audio input's clip as
 * background music, and the same flow then continues through Out.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class CrossInBackgroundSound : FlowControlNode
    {
		public CrossInBackgroundSound() { }
 
        protected override void RegisterPorts()
        {
            var audio = AddValueInput<AudioClip>("Audio");
            var o	= AddFlowOutput("Out");
			
			AddFlowInput("In", (f) => {
                SoundManager.sharedManager().crossInBackgroundMusic ( audio.value );
                o.Call (f);
            });
        }
    }
}
