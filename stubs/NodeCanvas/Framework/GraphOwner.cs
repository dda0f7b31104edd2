// Stand-in for NodeCanvas.Framework's GraphOwner components (outside library, not rebuilt): a script that runs a
// graph with itself as the agent and its blackboard as the graph's variables; started on Start, stopped on
// disable.
using UnityEngine;

namespace NodeCanvas.Framework{

	abstract public class GraphOwner : MonoBehaviour{

		public Blackboard blackboard = new Blackboard();

		private Graph m_Graph;

		public Graph graph{
			get {return m_Graph;}
			set {m_Graph = value;}
		}

		///Sends an event to this owner's graph while it runs.
		public void SendEvent(EventData eventData){
			if (m_Graph != null){
				m_Graph.SendEvent(eventData);
			}
		}

		protected void Start(){
			if (m_Graph != null){
				m_Graph.StartGraph(this, blackboard);
			}
		}

		protected void OnDisable(){
			if (m_Graph != null){
				m_Graph.Stop();
			}
		}
	}

	abstract public class GraphOwner<T> : GraphOwner where T : Graph{

		public new T graph{
			get {return (T)base.graph;}
			set {base.graph = value;}
		}
	}
}
