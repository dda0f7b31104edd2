// Stand-in for FlowCanvas's ports, port delegates, connections and type conversion (outside library, not rebuilt):
// a FlowOutput calls the FlowInput it is bound to; a ValueInput reads through the ValueOutput it is bound to.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FlowCanvas{

	///Returns the current value of a value output.
	public delegate T ValueHandler<T>();

	///Runs a flow input.
	public delegate void FlowHandler(Flow f);

	///An input or output of a node.
	abstract public class Port{

		public FlowNode parent{ get; private set; }
		public string name{ get; private set; }
		///Key of the port on its node; the name when no ID is given.
		public string ID{ get; private set; }
		///Number of connections bound to this port since its node last registered its ports.
		public int connections{ get; internal set; }

		public bool isConnected{
			get {return connections > 0;}
		}

		abstract public Type type{ get; }

		public Port(){}
		public Port(FlowNode parent, string name, string ID){
			this.parent = parent;
			this.name = name;
			this.ID = string.IsNullOrEmpty(ID)? name : ID;
		}
	}

	public class FlowInput : Port{

		public FlowHandler pointer{ get; private set; }

		public FlowInput(FlowNode parent, string name, FlowHandler pointer, string ID) : base(parent, name, ID){
			this.pointer = pointer;
		}

		public override Type type{
			get {return typeof(Flow);}
		}
	}

	public class FlowOutput : Port{

		private FlowHandler m_Target;

		public FlowOutput(FlowNode parent, string name, string ID) : base(parent, name, ID){}

		public override Type type{
			get {return typeof(Flow);}
		}

		///Runs the bound input; an unbound output does nothing.
		public void Call(Flow f){
			if (m_Target != null){
				m_Target(f);
			}
		}

		public void BindTo(FlowInput target){
			m_Target = target.pointer;
		}

		public void UnBind(){
			m_Target = null;
		}
	}

	abstract public class ValueInput : Port{

		public ValueInput(){}
		public ValueInput(FlowNode parent, string name, string ID) : base(parent, name, ID){}

		abstract public object GetValue();
		abstract public bool isDefaultValue{ get; }
		abstract public object serializedValue{ get; set; }
		abstract public void BindTo(ValueOutput source);
		abstract public void UnBind();
	}

	public class ValueOutput<T> : ValueOutput{

		public ValueHandler<T> getter{ get; private set; }

		public ValueOutput(){}
		public ValueOutput(FlowNode parent, string name, string ID, ValueHandler<T> getter) : base(parent, name, ID){
			this.getter = getter;
		}
		///Used by ValueOutput.CreateInstance, which builds the port through reflection from an object getter.
		public ValueOutput(FlowNode parent, string name, string ID, ValueHandler<object> getter) : base(parent, name, ID){
			this.getter = ()=> { return (T)getter(); };
		}

		public override object GetValue(){
			return getter();
		}

		public override Type type{
			get {return typeof(T);}
		}
	}

	///A connection from an output port to an input port, kept by the graph by node and port ID so that it can be
	///bound again whenever the nodes register their ports anew.
	public class BinderConnection{

		private FlowNode m_SourceNode;
		private string m_SourcePortID;
		private FlowNode m_TargetNode;
		private string m_TargetPortID;

		public FlowNode sourceNode{ get {return m_SourceNode;} }
		public FlowNode targetNode{ get {return m_TargetNode;} }

		///Connects an output to an input of a node of the same flow graph, and binds it at once.
		public static BinderConnection Create(Port source, Port target){
			bool flow = source is FlowOutput && target is FlowInput;
			bool value = source is ValueOutput && target is ValueInput;
			if (!flow && !value){
				throw new ArgumentException("Can't connect " + source.GetType().Name + " '" + source.name + "' to " + target.GetType().Name + " '" + target.name + "'");
			}
			var graph = source.parent.graph as FlowGraph;
			if (graph == null || target.parent.graph != graph){
				throw new ArgumentException("Both ports must belong to nodes of the same flow graph");
			}
			var connection = new BinderConnection();
			connection.m_SourceNode = source.parent;
			connection.m_SourcePortID = source.ID;
			connection.m_TargetNode = target.parent;
			connection.m_TargetPortID = target.ID;
			graph.connections.Add(connection);
			connection.Bind();
			return connection;
		}

		///Binds the ports that the nodes have now; a port that no longer exists drops the connection silently.
		internal void Bind(){
			var source = m_SourceNode.GetOutputPort(m_SourcePortID);
			var target = m_TargetNode.GetInputPort(m_TargetPortID);
			if (source is FlowOutput && target is FlowInput){
				((FlowOutput)source).BindTo((FlowInput)target);
			}
			else if (source is ValueOutput && target is ValueInput){
				((ValueInput)target).BindTo((ValueOutput)source);
			}
			else {
				return;
			}
			source.connections++;
			target.connections++;
		}

		///The same connection between the nodes at the same places of another node list.
		internal BinderConnection Remap(List<NodeCanvas.Framework.Node> from, List<NodeCanvas.Framework.Node> to){
			var copy = (BinderConnection)MemberwiseClone();
			copy.m_SourceNode = (FlowNode)to[from.IndexOf(m_SourceNode)];
			copy.m_TargetNode = (FlowNode)to[from.IndexOf(m_TargetNode)];
			return copy;
		}
	}

	///A connection between ports of type T.
	public class BinderConnection<T> : BinderConnection{}

	///Converts a value output to the type of the input it is bound to.
	public static class TypeConverter{

		///A getter that reads through func and converts to targetType. Throws when there is no conversion.
		public static ValueHandler<object> GetConverterFuncFromTo(Type sourceType, Type targetType, ValueHandler<object> func){
			if (targetType.IsAssignableFrom(sourceType)){
				return func;
			}
			if (targetType == typeof(string)){
				return ()=> { var value = func(); return value != null? value.ToString() : null; };
			}
			if (typeof(IConvertible).IsAssignableFrom(sourceType) && typeof(IConvertible).IsAssignableFrom(targetType)){
				if (targetType.IsEnum){
					return ()=> { return Enum.ToObject(targetType, func()); };
				}
				return ()=> { return Convert.ChangeType(func(), targetType); };
			}
			if (typeof(Component).IsAssignableFrom(targetType)){
				if (sourceType == typeof(GameObject)){
					return ()=> { var go = func() as GameObject; return go != null? go.GetComponent(targetType) : null; };
				}
				if (typeof(Component).IsAssignableFrom(sourceType)){
					return ()=> { var component = func() as Component; return component != null? component.GetComponent(targetType) : null; };
				}
			}
			if (targetType == typeof(GameObject) && typeof(Component).IsAssignableFrom(sourceType)){
				return ()=> { var component = func() as Component; return component != null? component.gameObject : null; };
			}
			throw new InvalidCastException("Can't convert " + sourceType.Name + " to " + targetType.Name);
		}
	}
}
