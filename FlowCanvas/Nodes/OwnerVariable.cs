/*
 * Exposes the graph agent's GameObject as the Self output, evaluated on every read.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;
using FlowCanvas;
using FlowCanvas.Nodes;
using NodeCanvas.Framework;

namespace FlowCanvas.Nodes{
	[Name("Self")]
	[Description("Returns the Owner GameObject")]
	public class OwnerVariable : VariableNode{
		
		public override string name{
			get {return "<size=20>SELF</size>";}
		}

		protected override void RegisterPorts(){
			AddValueOutput<GameObject>("Value", ()=>{
				// Yields null when the graph has no agent.
				return graphAgent? graphAgent.gameObject : null;
			});
		}
		public override void SetVariable(object o){}
	}
}
