/*
 * Builds an array from portCount inputs named Element0, Element1 and so on, reading every input in
 * port order into a new array on each evaluation.
 */
using UnityEngine;
using ParadoxNotion.Design;
using System.Collections.Generic;
using System.Linq;
using FlowCanvas;
using FlowCanvas.Nodes;
using NodeCanvas.Framework;


namespace FlowCanvas.Nodes{
	[Description("Create a collection of <T> objects")]
	public class CreateCollection<T> : VariableNode, IMultiPortNode{
		
		[SerializeField]
		private int _portCount = 4;
		
		public int portCount{
			get {return _portCount;}
			set {_portCount = value;}
		}
		
		
		//Do nothing when setting Variable
		public override void SetVariable(object o){}
		
		
		protected override void RegisterPorts(){
			
			var inputs = new List<ValueInput<T>>();
			// The count is read only here, so a changed portCount takes effect when ports are
			// registered again; a count of zero yields an empty array.
			for (int i = 0; i < portCount; i++)
			{
				inputs.Add( AddValueInput<T>("Element" + i) );
			}

			AddValueOutput<T[]>("Collection", ()=>{
				return inputs.Select(input => input.value).ToArray();
			});
		}
	}
}
