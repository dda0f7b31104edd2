/*
 * A value node with no flow ports. Each read of the Prefab output loads a prefab through the
 * shared resource manager using the Name and Request Tag inputs, so loading happens whenever the
 * output is pulled.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;

namespace MelriRia
{
    [Category("MelriRia")]
    public sealed class LoadPrefab : FlowControlNode
    {
        object m_Data;
        
        public LoadPrefab() { }
 
        protected override void RegisterPorts()
        {
            var name	= AddValueInput<string>("Name");
			var requestTag	= AddValueInput<string>("Request Tag");
			
			GameObject prefab;
			
			AddValueOutput<GameObject>("Prefab", () => {
				prefab = ResourceManager.sharedManager.LoadPrefab ( name.value, requestTag.value );
				return prefab; 
			});
        }
    }
}
