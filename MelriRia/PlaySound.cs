/*
 * A flow node: when In fires, the Audio clip plays as an effect through the shared sound manager
 * and the flow continues through Out. The Audio Source output returns the source from the latest
 * play, and holds null until In has fired once.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class PlaySound : FlowControlNode
    {
        private AudioSource sound;
        
		public PlaySound() { }
 
        protected override void RegisterPorts()
        {
            var audio = AddValueInput<AudioClip>("Audio");
            var o	= AddFlowOutput("Out");
			
			AddFlowInput("In", (f) => {
                sound = SoundManager.sharedManager().playEffectFromClip ( audio.value );
                o.Call (f);
            });
			
			AddValueOutput<AudioSource>("Audio Source", () => {
                return sound;
            });
        }
    }
}
