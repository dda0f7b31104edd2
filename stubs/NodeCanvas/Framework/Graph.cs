// Stand-in for NodeCanvas.Framework's Graph and Node (outside library, not rebuilt): a graph holds its nodes and a
// blackboard, runs on an agent (its owner component), delivers events to its nodes and can be cloned.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace NodeCanvas.Framework{

	///An event sent to running graphs by name.
	public class EventData{
		public string name{ get; private set; }
		public virtual object valueObject{ get {return null;} }
		public EventData(string name){
			this.name = name;
		}
	}

	///An event that carries a value.
	public class EventData<T> : EventData{
		public T value{ get; private set; }
		public override object valueObject{ get {return value;} }
		public EventData(string name, T value) : base(name){
			this.value = value;
		}
	}

	///A node of a graph.
	[Serializable]
	abstract public class Node{

		[NonSerialized]
		private Graph m_Graph;

		public Graph graph{
			get {return m_Graph;}
			internal set {m_Graph = value;}
		}

		///The component the graph runs on (its owner), or null when it was started without one.
		public Component graphAgent{
			get {return m_Graph != null? m_Graph.agent : null;}
		}

		public virtual string name{
			get
			{
				var typeName = GetType().Name;
				var tick = typeName.IndexOf('`');
				return tick >= 0? typeName.Substring(0, tick) : typeName;
			}
		}

		///Called on every node once its graph has started.
		public virtual void OnGraphStarted(){}

		///Called on every node when its graph stops.
		public virtual void OnGraphStoped(){}

		///Called on every node of a running graph for each event the graph receives.
		internal virtual void OnGraphEvent(EventData eventData){}
	}

	[Serializable]
	abstract public class Graph : UnityEngine.ScriptableObject{

		private static readonly List<Graph> s_RunningGraphs = new List<Graph>();

		[NonSerialized]
		private List<Node> m_Nodes = new List<Node>();
		[NonSerialized]
		private IBlackboard m_Blackboard = new Blackboard();
		[NonSerialized]
		private Component m_Agent;
		[NonSerialized]
		private bool m_IsRunning;

		public List<Node> allNodes{
			get {return m_Nodes;}
		}

		///The graph's own blackboard, or the owner's one when the graph was started by an owner and does not
		///use a local blackboard.
		public IBlackboard blackboard{
			get {return m_Blackboard;}
			set {m_Blackboard = value;}
		}

		public Component agent{
			get {return m_Agent;}
		}

		public bool isRunning{
			get {return m_IsRunning;}
		}

		public virtual bool useLocalBlackboard{
			get {return false;}
		}

		///Builds the graph, then starts it and its nodes. A running graph is left as it is.
		public void StartGraph(Component agent = null, IBlackboard parentBlackboard = null){
			if (m_IsRunning){
				return;
			}
			if (agent != null){
				m_Agent = agent;
			}
			if (parentBlackboard != null && !useLocalBlackboard){
				m_Blackboard = parentBlackboard;
			}
			OnGraphBuild();
			m_IsRunning = true;
			s_RunningGraphs.Add(this);
			OnGraphStarted();
			for (int i = 0; i < m_Nodes.Count; i++){
				m_Nodes[i].OnGraphStarted();
			}
		}

		public void Stop(){
			if (!m_IsRunning){
				return;
			}
			m_IsRunning = false;
			s_RunningGraphs.Remove(this);
			for (int i = 0; i < m_Nodes.Count; i++){
				m_Nodes[i].OnGraphStoped();
			}
		}

		///Runs before the graph starts; a flow graph registers its nodes' ports and binds them here.
		protected virtual void OnGraphBuild(){}

		protected virtual void OnGraphStarted(){}

		///Delivers an event to the nodes of this graph, if it is running.
		public void SendEvent(EventData eventData){
			if (!m_IsRunning){
				return;
			}
			var nodes = m_Nodes.ToArray();
			for (int i = 0; i < nodes.Length; i++){
				nodes[i].OnGraphEvent(eventData);
			}
		}

		///Delivers an event to every running graph.
		public static void SendGlobalEvent(EventData eventData){
			foreach (var graph in s_RunningGraphs.ToArray()){
				graph.SendEvent(eventData);
			}
		}

		///A new graph of the same type with copies of the nodes (their serialized fields), the blackboard's
		///variables and the connections. The copy is not running and has no agent.
		public static T Clone<T>(T graph) where T : Graph{
			if (graph == null){
				return null;
			}
			var copy = (T)CopySerialized(graph);
			copy.m_Nodes = new List<Node>(graph.m_Nodes.Count);
			foreach (var node in graph.m_Nodes){
				var nodeCopy = (Node)CopySerialized(node);
				nodeCopy.graph = copy;
				copy.m_Nodes.Add(nodeCopy);
			}
			var sourceBlackboard = graph.m_Blackboard as Blackboard;
			copy.m_Blackboard = sourceBlackboard != null? sourceBlackboard.Clone() : new Blackboard();
			copy.OnCloned(graph);
			return copy;
		}

		///Lets a graph type copy what links its nodes; the nodes of the copy are in the same order as those of
		///the original.
		protected virtual void OnCloned(Graph original){}

		///Like the engine's instantiation of an asset: a new object of the same type that gets the public fields
		///and the [SerializeField] fields, shallowly.
		private static object CopySerialized(object source){
			var type = source.GetType();
			var copy = Activator.CreateInstance(type, true);
			for (var t = type; t != null && t != typeof(object); t = t.BaseType){
				foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					if (field.IsNotSerialized || field.IsInitOnly){
						continue;
					}
					if (field.IsPublic || field.IsDefined(typeof(SerializeField), true)){
						field.SetValue(copy, field.GetValue(source));
					}
				}
			}
			return copy;
		}
	}
}
