/*
 * Reads a variable from a blackboard supplied at runtime instead of the graph's own, looking up
 * the name on the Blackboard input each time Value is evaluated.
 */
using UnityEngine;
using ParadoxNotion.Design;
using FlowCanvas;
using FlowCanvas.Nodes;
using NodeCanvas.Framework;

namespace FlowCanvas.Nodes{
	[Category("Variables/Blackboard")]
	[Name("Get Other Of Type<T>")]
	[Description("Use this to get a variable value from blackboards other than the one this flowscript is using")]
	[AppendListTypes]
	public class GetOtherVariable<T> : VariableNode{

		public override string name{
			get {return "Get Variable";}
		}

		protected override void RegisterPorts(){

			var blackboardInput = AddValueInput<Blackboard>("Blackboard");
			var varName = AddValueInput<string>("Variable");

			AddValueOutput<T>("Value", ()=>{
				return blackboardInput.value.GetValue<T>(varName.value);
			});
		}

		/// <summary>
		/// The value lives on the other blackboard, so nothing is stored here.
		/// </summary>
		public override void SetVariable(object o){}
	}
}
