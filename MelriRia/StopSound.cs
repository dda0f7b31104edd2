/*
 * A flow node: when In fires, the AudioSource input is stopped through the shared sound manager,
 * and the flow then continues through Out whether or not a stop happened.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class StopSound : FlowControlNode
    {
		public StopSound() { }
 
        protected override void RegisterPorts()
        {
            var sound = AddValueInput<AudioSource>("Audio Source");
            var outFlow	= AddFlowOutput("Out");
			
			AddFlowInput("In", (f) => {
                // Unity's overloaded null comparison also treats a destroyed AudioSource as null,
                // so that case skips the stop as well.
                if ( sound.value != null )
                {
                    SoundManager.sharedManager().StopEffect ( sound.value );
                }
                
                outFlow.Call (f);
            });
        }
    }
}
