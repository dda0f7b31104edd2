/*
 * Abstract bases for nodes that apply an action to an instance. A flow into In reads the instance
 * input and the value inputs, passes them to the subclass's Invoke, then continues through Out
 * with the same flow. Port names come from the concrete Invoke via reflection: the instance port
 * uses the friendly name of TInstance, and each further port uses the matching Invoke parameter
 * name split at camel case. IsSet reports for each parameter index whether its value port is
 * wired.
 */
using System.Reflection;
using ParadoxNotion.Design;
using UnityEngine;

namespace FlowCanvas.Nodes
{
	[Category("Utilities/Injectors")]
	public abstract class InjectorNode : FlowNode
	{

		protected abstract bool IsSet(int parameterIndex);

		protected ParameterInfo[] parameters {
			get
			{
				// DeclaredOnly limits the lookup to the runtime type itself, so the concrete class
				// must declare the Invoke override. Index 0 is the instance parameter, and 1
				// onward match the value ports. The reflection runs again on every access.
				return this.GetType().GetMethod("Invoke", BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).GetParameters();
			}
		}
	}

	public abstract class InjectorNode<TInstance, T1> : InjectorNode {

		public abstract void Invoke(TInstance instance, T1 a);

		protected override void RegisterPorts () {
			var instanceInput = AddValueInput<TInstance>( ParadoxNotion.ReflectionTools.FriendlyName(typeof(TInstance)) );
			var a = AddValueInput<T1>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[1].Name) );
			var next = AddFlowOutput("Out");

			// Out is only called after Invoke returns, so an exception in Invoke stops the flow
			// there.
			AddFlowInput("In", delegate(Flow f) {
				Invoke(instanceInput.value, a.value);
				next.Call(f);
			});
		}

		/// <summary>
		/// With a single value parameter this reports true for any index.
		/// </summary>
		protected override bool IsSet(int parameterIndex) {
			return true;
		}
	}

	public abstract class InjectorNode<TInstance, T1, T2> : InjectorNode {
		/// <summary>
		/// Kept as fields, unlike the one-parameter variant, so IsSet can read them after
		/// RegisterPorts. Before RegisterPorts runs they are null.
		/// </summary>
		ValueInput<T1> a;
		ValueInput<T2> b;

		public abstract void Invoke(TInstance instance, T1 a, T2 b);

		protected override void RegisterPorts () {
			var instanceInput = AddValueInput<TInstance>( ParadoxNotion.ReflectionTools.FriendlyName(typeof(TInstance)) );
			a = AddValueInput<T1>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[1].Name) );
			b = AddValueInput<T2>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[2].Name) );
			var next = AddFlowOutput("Out");

			AddFlowInput("In", delegate(Flow f) {
				Invoke(instanceInput.value, a.value, b.value);
				next.Call(f);
			});
		}

		/// <summary>
		/// Indexes follow the Invoke parameters: 1 is a and 2 is b. Index 0 (the instance) and any
		/// other index give false.
		/// </summary>
		protected override bool IsSet(int parameterIndex) {
			switch (parameterIndex)
			{
			case 1:
				return a.isConnected;
			case 2:
				return b.isConnected;
			default:
				return false;
			}
		}
	}

	public abstract class InjectorNode<TInstance, T1, T2, T3> : InjectorNode
	{
		ValueInput<T1> a;
		ValueInput<T2> b;
		ValueInput<T3> c;

		public abstract void Invoke(TInstance instance, T1 a, T2 b, T3 c);

		protected override void RegisterPorts()
		{
			var instanceInput = AddValueInput<TInstance>( ParadoxNotion.ReflectionTools.FriendlyName(typeof(TInstance)) );
			a = AddValueInput<T1>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[1].Name) );
			b = AddValueInput<T2>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[2].Name) );
			c = AddValueInput<T3>( ParadoxNotion.StringUtils.SplitCamelCase(parameters[3].Name) );
			var next = AddFlowOutput("Out");

			AddFlowInput("In", delegate(Flow f) {
				Invoke(instanceInput.value, a.value, b.value, c.value);
				next.Call(f);
			});
		}

		/// <summary>
		/// Same mapping with a third port: 3 is c, and index 0 or any index out of range gives
		/// false.
		/// </summary>
		protected override bool IsSet(int parameterIndex) {
			switch (parameterIndex)
			{
			case 1:
				return a.isConnected;
			case 2:
				return b.isConnected;
			case 3:
				return c.isConnected;		
			default:
				return false;
			}
		}
	}
}
