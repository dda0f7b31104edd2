// Stand-in for FlowCanvas's FlowNode and flow graphs (outside library, not rebuilt): a node registers its ports
// when the graph is built; the graph keeps the connections between ports and binds them.
using System;
using System.Collections.Generic;
using NodeCanvas.Framework;
using UnityEngine;

namespace FlowCanvas{

	///A node of a flow graph: it declares its ports in RegisterPorts.
	abstract public class FlowNode : Node{

		///Types a node accepts on inputs that it defines from context (editor hint).
		[AttributeUsage(AttributeTargets.Class)]
		public class ContextDefinedInputsAttribute : Attribute{
			public readonly Type[] types;
			public ContextDefinedInputsAttribute(params Type[] types){
				this.types = types;
			}
		}

		///Types a node gives on outputs that it defines from context (editor hint).
		[AttributeUsage(AttributeTargets.Class)]
		public class ContextDefinedOutputsAttribute : Attribute{
			public readonly Type[] types;
			public ContextDefinedOutputsAttribute(params Type[] types){
				this.types = types;
			}
		}

		private readonly Dictionary<string, Port> m_InputPorts = new Dictionary<string, Port>();
		private readonly Dictionary<string, Port> m_OutputPorts = new Dictionary<string, Port>();
		///Values typed into unconnected value inputs, by port ID; they outlive the ports and go with a clone.
		[SerializeField]
		private Dictionary<string, object> m_InputValues = new Dictionary<string, object>();

		protected virtual void RegisterPorts(){}

		///Drops the node's ports and registers them again, keeping the values of the value inputs; the graph
		///binds its connections afterwards.
		internal void GatherPorts(){
			var values = InputValues();
			m_InputPorts.Clear();
			m_OutputPorts.Clear();
			RegisterPorts();
			foreach (var port in m_InputPorts.Values){
				var input = port as ValueInput;
				object value;
				if (input != null && values.TryGetValue(input.ID, out value) && (value == null? !input.type.IsValueType : input.type.IsInstanceOfType(value))){
					input.serializedValue = value;
				}
			}
			m_InputValues = values;
		}

		///The values of the value inputs as they are now, with those of inputs the node no longer has.
		private Dictionary<string, object> InputValues(){
			var values = new Dictionary<string, object>(m_InputValues);
			foreach (var port in m_InputPorts.Values){
				var input = port as ValueInput;
				if (input != null){
					values[input.ID] = input.serializedValue;
				}
			}
			return values;
		}

		///Takes the values typed into the inputs of the node this one is a copy of.
		internal void CopyInputValues(FlowNode original){
			m_InputValues = original.InputValues();
		}

		public Port GetInputPort(string ID){
			Port port;
			return m_InputPorts.TryGetValue(ID, out port)? port : null;
		}

		public Port GetOutputPort(string ID){
			Port port;
			return m_OutputPorts.TryGetValue(ID, out port)? port : null;
		}

		public ValueInput<T> AddValueInput<T>(string name, string ID = ""){
			var port = new ValueInput<T>(this, name, ID);
			m_InputPorts[port.ID] = port;
			return port;
		}

		public ValueOutput<T> AddValueOutput<T>(string name, ValueHandler<T> getter, string ID = ""){
			var port = new ValueOutput<T>(this, name, ID, getter);
			m_OutputPorts[port.ID] = port;
			return port;
		}

		public FlowInput AddFlowInput(string name, FlowHandler pointer, string ID = ""){
			var port = new FlowInput(this, name, pointer, ID);
			m_InputPorts[port.ID] = port;
			return port;
		}

		public FlowOutput AddFlowOutput(string name, string ID = ""){
			var port = new FlowOutput(this, name, ID);
			m_OutputPorts[port.ID] = port;
			return port;
		}
	}

	///A graph of flow nodes and the connections between their ports.
	[Serializable]
	public class FlowGraph : Graph{

		[NonSerialized]
		private List<BinderConnection> m_Connections = new List<BinderConnection>();

		public List<BinderConnection> connections{
			get {return m_Connections;}
		}

		///Adds a new node and registers its ports, so that they can be connected at once.
		public T AddNode<T>() where T : FlowNode, new(){
			return AddNode(new T());
		}

		///Adds a node (of no graph yet) and registers its ports, so that they can be connected at once.
		public T AddNode<T>(T node) where T : FlowNode{
			node.graph = this;
			allNodes.Add(node);
			node.GatherPorts();
			return node;
		}

		///Every node registers its ports anew (after a change of the fields its ports depend on, for instance),
		///then every connection is bound again. Starting the graph does this too.
		public void BuildPorts(){
			for (int i = 0; i < allNodes.Count; i++){
				var node = allNodes[i] as FlowNode;
				if (node != null){
					node.GatherPorts();
				}
			}
			for (int i = 0; i < m_Connections.Count; i++){
				m_Connections[i].Bind();
			}
		}

		protected override void OnGraphBuild(){
			BuildPorts();
		}

		protected override void OnCloned(Graph original){
			var source = (FlowGraph)original;
			m_Connections = new List<BinderConnection>(source.m_Connections.Count);
			foreach (var c in source.m_Connections){
				m_Connections.Add(c.Remap(source.allNodes, allNodes));
			}
			for (int i = 0; i < allNodes.Count; i++){
				var node = allNodes[i] as FlowNode;
				if (node != null){
					node.CopyInputValues((FlowNode)source.allNodes[i]);
				}
			}
			BuildPorts();
		}
	}

	///A flow graph made as a stand-alone asset.
	[Serializable]
	public class FlowScript : FlowGraph{}
}
