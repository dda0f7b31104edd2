/*
 * A value node with no flow ports. Each read of the Sound output loads an AudioClip through the
 * shared resource manager from the Name and Request Tag inputs.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class LoadSound : FlowControlNode
    {
        object m_Data;
        
        public LoadSound() { }
 
        protected override void RegisterPorts()
        {
            var name	= AddValueInput<string>("Name");
			var requestTag	= AddValueInput<string>("Request Tag");
			
			AddValueOutput<AudioClip>("Sound", () => {
				return ResourceManager.sharedManager.LoadSound ( name.value, requestTag.value );
			});
        }
    }
}
