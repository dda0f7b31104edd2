/*
 * Generic bases for nodes whose work spans several frames: the subclass returns an IEnumerator
 * from Invoke. Each variant adds one value input per Invoke parameter, an In flow that starts a
 * run and a Break flow that calls Break. OnRegisterPorts is sealed, so subclasses cannot change
 * the ports. It calls the base first and then adds the ports to the node passed in. Running and
 * stopping the enumerator are left to Begin and Break on LatentActionNodeBase.
 */
using System.Collections;
using System.Collections.Generic;
using ParadoxNotion.Design;

namespace FlowCanvas.Nodes
{
	//Latent Actions of 0 parameters
	public abstract class LatentActionNode : LatentActionNodeBase 
	{
		public abstract IEnumerator Invoke();

		protected sealed override void OnRegisterPorts(FlowNode node) {
			base.OnRegisterPorts(node);
			// Invoke is called each time In fires, so every run gets a new enumerator. Begin
			// receives it together with the incoming flow.
			node.AddFlowInput("In", delegate(Flow f){ Begin( Invoke(), f ); });
			node.AddFlowInput("Break", delegate{ Break(); });
		}
	}

	//Latent Actions of 1 parameter
	public abstract class LatentActionNode<T1> : LatentActionNodeBase {

		public abstract IEnumerator Invoke(T1 a);

		protected sealed override void OnRegisterPorts(FlowNode node) {
			base.OnRegisterPorts(node);
			// Port names come from entries 0 onward of the base's parameters list, split at camel
			// case.
			var p1 = node.AddValueInput<T1>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[0].Name) );
			// Input values are read when In fires and passed as arguments, so a run uses the
			// values of that moment.
			node.AddFlowInput("In", delegate(Flow f){ Begin( Invoke(p1.value), f ); });
			node.AddFlowInput("Break", delegate{ Break(); });
		}
	}

	//Latent Actions of 2 parameter
	public abstract class LatentActionNode<T1, T2> : LatentActionNodeBase {

		public abstract IEnumerator Invoke(T1 a, T2 b);


		protected sealed override void OnRegisterPorts(FlowNode node) {
			base.OnRegisterPorts(node);
			var p1 = node.AddValueInput<T1>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[0].Name) );
			var p2 = node.AddValueInput<T2>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[1].Name) );
			// Both inputs are read at the moment In fires, in parameter order, before Begin takes
			// the enumerator.
			node.AddFlowInput("In", delegate(Flow f){ Begin( Invoke(p1.value, p2.value), f ); });
			node.AddFlowInput("Break", delegate{ Break(); });
		}
	}

	//Latent Actions of 3 parameters
	public abstract class LatentActionNode<T1, T2, T3> : LatentActionNodeBase {

		public abstract IEnumerator Invoke(T1 a, T2 b, T3 c);


		protected sealed override void OnRegisterPorts(FlowNode node) {
			base.OnRegisterPorts(node);
			var p1 = node.AddValueInput<T1>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[0].Name) );
			var p2 = node.AddValueInput<T2>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[1].Name) );
			var p3 = node.AddValueInput<T3>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[2].Name) );
			// Same pattern with three inputs, all read when In fires.
			node.AddFlowInput("In", delegate(Flow f){ Begin( Invoke(p1.value, p2.value, p3.value), f ); });
			node.AddFlowInput("Break", delegate{ Break(); });
		}
	}

	//Latent Actions of 4 parameters
	public abstract class LatentActionNode<T1, T2, T3, T4> : LatentActionNodeBase {

		public abstract IEnumerator Invoke(T1 a, T2 b, T3 c, T4 d);

		protected sealed override void OnRegisterPorts(FlowNode node) {
			base.OnRegisterPorts(node);
			var p1 = node.AddValueInput<T1>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[0].Name) );
			var p2 = node.AddValueInput<T2>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[1].Name) );
			var p3 = node.AddValueInput<T3>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[2].Name) );
			var p4 = node.AddValueInput<T4>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[3].Name) );
			// All four inputs are read when In fires; Break stops the current run through the
			// base.
			node.AddFlowInput("In", delegate(Flow f){ Begin( Invoke(p1.value, p2.value, p3.value, p4.value), f ); });
			node.AddFlowInput("Break", delegate{ Break(); });
		}
	}
}
