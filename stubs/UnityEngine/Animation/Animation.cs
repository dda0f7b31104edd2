// Stand-in for Unity's UnityEngine animation types (Animator, AnimatorStateInfo, StateMachineBehaviour); no controller asset exists and nothing is animated: an Animator keeps its parameters, its speed and the state that Play asked for.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps parameters (bools and triggers; with no state machine, no transition ever consumes a set
	/// trigger) and the current state of each layer, which only Play changes here.
	/// </summary>
	public partial class Animator : Behaviour
	{
		// Lists (not dictionaries) so that Instantiate gives a clone its own copy of the state.
		private List<KeyValuePair<string, bool>> m_Bools = new List<KeyValuePair<string, bool>>();
		private List<string> m_States = new List<string>();
		private float m_Speed = 1f;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }

		public void SetTrigger(string name) { SetBool(name, true); }

		public void SetBool(string name, bool value)
		{
			int index = m_Bools.FindIndex(p => p.Key == name);
			KeyValuePair<string, bool> entry = new KeyValuePair<string, bool>(name, value);
			if (index >= 0)
				m_Bools[index] = entry;
			else
				m_Bools.Add(entry);
		}

		public bool GetBool(string name)
		{
			int index = m_Bools.FindIndex(p => p.Key == name);
			return index >= 0 && m_Bools[index].Value;
		}

		/// <summary>Enters the named state on the layer (-1 means the base layer).</summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			int index = layer < 0 ? 0 : layer;
			while (m_States.Count <= index)
				m_States.Add(null);
			m_States[index] = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			string state = layerIndex >= 0 && layerIndex < m_States.Count ? m_States[layerIndex] : null;
			return new AnimatorStateInfo(state, layerIndex == 0 ? "Base Layer" : "Layer " + layerIndex);
		}
	}

	/// <summary>The current state of one animator layer.</summary>
	public partial struct AnimatorStateInfo
	{
		private readonly string m_Name;
		private readonly string m_LayerName;

		internal AnimatorStateInfo(string name, string layerName)
		{
			m_Name = name;
			m_LayerName = layerName;
		}

		/// <summary>True for the state's name or its "Layer.State" path.</summary>
		public bool IsName(string name)
		{
			if (m_Name == null || name == null)
				return false;
			return name == m_Name || name == m_LayerName + "." + m_Name;
		}
	}

	/// <summary>A script attached to a state of an animator controller (no controller runs here).</summary>
	public abstract partial class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
