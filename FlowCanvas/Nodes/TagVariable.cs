/*
 * Holds a tag name picked in the inspector and returns it on the Tag output.
 */
using UnityEngine;
using FlowCanvas;
using FlowCanvas.Nodes;
using NodeCanvas.Framework;
using ParadoxNotion.Design;


namespace FlowCanvas.Nodes{
	[Name("Easy Tag")]
	[Description("An easy way to get a Tag name")]
	[DoNotList]
	public class TagVariable : VariableNode{

		[TagField]
		public string value = "Untagged";

		protected override void RegisterPorts(){
			AddValueOutput<string>("Tag", ()=>{
				return value;
			});
		}

		/// <summary>
		/// Input that is not a string is ignored and the previous tag is kept.
		/// </summary>
		public override void SetVariable(object o){
			if (o is string)
				value = (string)o;
		}
	}
}
