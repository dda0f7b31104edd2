// Stand-in for FlowCanvas.Nodes' node bases (outside library, not rebuilt): control, event, function, callable,
// extractor and latent-action nodes, whose ports are named after the parameters of their Invoke method.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;
using ParadoxNotion;

namespace FlowCanvas.Nodes{

	///A node that routes the flow.
	abstract public class FlowControlNode : FlowNode{}

	///A node that starts flows when something happens outside the graph.
	abstract public class EventNode : FlowNode{}

	///A node whose number of ports the user sets.
	public interface IMultiPortNode{
		int portCount{ get; set; }
	}

	///A node whose ports come from an expression the user writes.
	public interface IExpression{}

	static class InvokeParameters{
		///The parameters of the Invoke method of the node's concrete type.
		public static ParameterInfo[] Of(object node){
			return node.GetType().GetMethod("Invoke", BindingFlags.Instance | BindingFlags.Public).GetParameters();
		}

		public static string PortName(ParameterInfo[] parameters, int i){
			return StringUtils.SplitCamelCase(parameters[i].Name);
		}
	}

	//_____________________________________Pure functions: the output is worked out on each read

	abstract public class PureFunctionNode<TResult, T1> : FlowNode{
		abstract public TResult Invoke(T1 a);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			AddValueOutput<TResult>("Value", ()=> { return Invoke(a.value); });
		}
	}

	abstract public class PureFunctionNode<TResult, T1, T2> : FlowNode{
		abstract public TResult Invoke(T1 a, T2 b);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			var b = AddValueInput<T2>(InvokeParameters.PortName(parameters, 1));
			AddValueOutput<TResult>("Value", ()=> { return Invoke(a.value, b.value); });
		}
	}

	abstract public class PureFunctionNode<TResult, T1, T2, T3> : FlowNode{
		abstract public TResult Invoke(T1 a, T2 b, T3 c);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			var b = AddValueInput<T2>(InvokeParameters.PortName(parameters, 1));
			var c = AddValueInput<T3>(InvokeParameters.PortName(parameters, 2));
			AddValueOutput<TResult>("Value", ()=> { return Invoke(a.value, b.value, c.value); });
		}
	}

	//_____________________________________Callable actions: "In" runs Invoke, then "Out"

	abstract public class CallableActionNode<T1> : FlowNode{
		abstract public void Invoke(T1 a);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			var outPort = AddFlowOutput("Out");
			AddFlowInput("In", (f)=> { Invoke(a.value); outPort.Call(f); });
		}
	}

	abstract public class CallableActionNode<T1, T2> : FlowNode{
		abstract public void Invoke(T1 a, T2 b);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			var b = AddValueInput<T2>(InvokeParameters.PortName(parameters, 1));
			var outPort = AddFlowOutput("Out");
			AddFlowInput("In", (f)=> { Invoke(a.value, b.value); outPort.Call(f); });
		}
	}

	abstract public class CallableActionNode<T1, T2, T3> : FlowNode{
		abstract public void Invoke(T1 a, T2 b, T3 c);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			var b = AddValueInput<T2>(InvokeParameters.PortName(parameters, 1));
			var c = AddValueInput<T3>(InvokeParameters.PortName(parameters, 2));
			var outPort = AddFlowOutput("Out");
			AddFlowInput("In", (f)=> { Invoke(a.value, b.value, c.value); outPort.Call(f); });
		}
	}

	//_____________________________________Callable functions: "In" runs Invoke and keeps the result, then "Out"

	abstract public class CallableFunctionNode<TResult, T1> : FlowNode{
		private TResult m_Result;
		abstract public TResult Invoke(T1 a);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			var outPort = AddFlowOutput("Out");
			AddValueOutput<TResult>("Value", ()=> { return m_Result; });
			AddFlowInput("In", (f)=> { m_Result = Invoke(a.value); outPort.Call(f); });
		}
	}

	abstract public class CallableFunctionNode<TResult, T1, T2, T3, T4> : FlowNode{
		private TResult m_Result;
		abstract public TResult Invoke(T1 a, T2 b, T3 c, T4 d);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var a = AddValueInput<T1>(InvokeParameters.PortName(parameters, 0));
			var b = AddValueInput<T2>(InvokeParameters.PortName(parameters, 1));
			var c = AddValueInput<T3>(InvokeParameters.PortName(parameters, 2));
			var d = AddValueInput<T4>(InvokeParameters.PortName(parameters, 3));
			var outPort = AddFlowOutput("Out");
			AddValueOutput<TResult>("Value", ()=> { return m_Result; });
			AddFlowInput("In", (f)=> { m_Result = Invoke(a.value, b.value, c.value, d.value); outPort.Call(f); });
		}
	}

	//_____________________________________Extractors: one output per out parameter, worked out on each read

	abstract public class ExtractorNode<TInstance, T1, T2> : FlowNode{
		abstract public void Invoke(TInstance instance, out T1 a, out T2 b);
		protected override void RegisterPorts(){
			var parameters = InvokeParameters.Of(this);
			var instanceInput = AddValueInput<TInstance>(ReflectionTools.FriendlyName(typeof(TInstance)));
			AddValueOutput<T1>(InvokeParameters.PortName(parameters, 1), ()=> { T1 a; T2 b; Invoke(instanceInput.value, out a, out b); return a; });
			AddValueOutput<T2>(InvokeParameters.PortName(parameters, 2), ()=> { T1 a; T2 b; Invoke(instanceInput.value, out a, out b); return b; });
		}
	}

	//_____________________________________Latent actions

	///A node whose Invoke is a coroutine: it runs on the graph's owner, and "Out" is called when it finishes.
	///"In" while it runs starts it again; "Break" stops it without calling "Out", and so does the graph stopping.
	abstract public class LatentActionNodeBase : FlowNode{

		private FlowOutput m_Out;
		private Coroutine m_Running;
		private MonoBehaviour m_Runner;

		///The parameters of Invoke, in order.
		protected ParameterInfo[] parameters{
			get {return InvokeParameters.Of(this);}
		}

		protected sealed override void RegisterPorts(){
			OnRegisterPorts(this);
		}

		protected virtual void OnRegisterPorts(FlowNode node){
			m_Out = node.AddFlowOutput("Out");
		}

		protected void Begin(IEnumerator routine, Flow f){
			Break();
			var runner = graphAgent as MonoBehaviour;
			if (runner == null){
				Debug.LogError(name + " needs a graph owner to run on");
				return;
			}
			m_Runner = runner;
			m_Running = runner.StartCoroutine(Run(routine, f));
		}

		private IEnumerator Run(IEnumerator routine, Flow f){
			while (routine.MoveNext()){
				yield return routine.Current;
			}
			m_Running = null;
			m_Runner = null;
			m_Out.Call(f);
		}

		protected void Break(){
			if (m_Running != null && m_Runner != null){
				m_Runner.StopCoroutine(m_Running);
			}
			m_Running = null;
			m_Runner = null;
		}

		public override void OnGraphStoped(){
			Break();
		}
	}
}
