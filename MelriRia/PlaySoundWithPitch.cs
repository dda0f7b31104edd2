/*
 * Like PlaySound, but the Pitch input is passed along with the clip when In fires. The returned
 * AudioSource is kept for the Audio Source output, which can feed a StopSound node, and is null
 * before the first play.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class PlaySoundWithPitch : FlowControlNode
    {
        private AudioSource sound;
        
		public PlaySoundWithPitch() { }
 
        protected override void RegisterPorts()
        {
            var audio = AddValueInput<AudioClip>("Audio");
			var pitch = AddValueInput<float>("Pitch");
            var o	= AddFlowOutput("Out");
			
			AddFlowInput("In", (f) => {
                sound = SoundManager.sharedManager().playEffectFromClip ( audio.value, pitch.value );
                o.Call (f);
            });
			
			AddValueOutput<AudioSource>("Audio Source", () => {
                return sound;
            });
        }
    }
}
