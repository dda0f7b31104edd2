// Stand-in for the generic FlowCanvas.Nodes that the project names only in its ahead-of-time type list
// (ParadoxNotion.Internal.AOTDummy): list, cast, variable, flow-parameter, relay and event nodes. Those with
// an obvious one-line body have it; the others only exist.
using System.Collections.Generic;
using NodeCanvas.Framework;

namespace FlowCanvas.Nodes{

	public class AddListItem<T> : CallableActionNode<IList<T>, T>{
		public override void Invoke(IList<T> list, T item){ list.Add(item); }
	}

	public class InsertListItem<T> : CallableActionNode<IList<T>, int, T>{
		public override void Invoke(IList<T> list, int index, T item){ list.Insert(index, item); }
	}

	public class RemoveListItem<T> : CallableActionNode<IList<T>, T>{
		public override void Invoke(IList<T> list, T item){ list.Remove(item); }
	}

	public class RemoveListItemAt<T> : CallableActionNode<IList<T>, int>{
		public override void Invoke(IList<T> list, int index){ list.RemoveAt(index); }
	}

	public class GetListItem<T> : PureFunctionNode<T, IList<T>, int>{
		public override T Invoke(IList<T> list, int index){ return list[index]; }
	}

	public class GetFirstListItem<T> : PureFunctionNode<T, IList<T>>{
		public override T Invoke(IList<T> list){ return list[0]; }
	}

	public class GetLastListItem<T> : PureFunctionNode<T, IList<T>>{
		public override T Invoke(IList<T> list){ return list[list.Count - 1]; }
	}

	public class GetRandomListItem<T> : PureFunctionNode<T, IList<T>>{
		public override T Invoke(IList<T> list){ return list[UnityEngine.Random.Range(0, list.Count)]; }
	}

	public class CastTo<T> : PureFunctionNode<T, object>{
		public override T Invoke(object value){ return (T)value; }
	}

	public class ForEach<T> : FlowControlNode{}

	public class ReadFlowParameter<T> : FlowControlNode{}

	public class RelayValueInput<T> : FlowNode{}

	public class RelayValueOutput<T> : FlowNode{}

	public class CodeEvent<T> : EventNode{}

	///Reads the variable of that name from the graph's blackboard; SetVariable writes it.
	public class GetVariable<T> : VariableNode{

		public string variableName;

		protected override void RegisterPorts(){
			AddValueOutput<T>("Value", ()=> { return graph.blackboard.GetValue<T>(variableName); });
		}

		public override void SetVariable(object o){
			graph.blackboard.SetValue(variableName, o);
		}
	}

	///Starts a flow when its graph receives an event of its name; "Value" gives the event's value.
	public class CustomEvent<T> : EventNode{

		public string eventName;

		private FlowOutput m_Received;
		private T m_Value;

		protected override void RegisterPorts(){
			m_Received = AddFlowOutput("Received");
			AddValueOutput<T>("Value", ()=> { return m_Value; });
		}

		internal override void OnGraphEvent(EventData eventData){
			if (eventData.name != eventName){
				return;
			}
			var value = eventData.valueObject;
			m_Value = value is T? (T)value : default(T);
			m_Received.Call(Flow.New);
		}
	}
}
