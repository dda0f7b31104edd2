// Stand-in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour (engine not rebuilt): components
// forward to their GameObject; scripts get the engine's lifecycle, coroutines and Invoke timers from EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }

		public Transform transform { get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; } }

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		public T GetComponent<T>() { return (object)m_GameObject == null ? default(T) : m_GameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return (object)m_GameObject == null ? null : m_GameObject.GetComponent(type); }

		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }

		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }

		public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type, false); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }

		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }

		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
	}

	public partial class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool isActiveAndEnabled
		{
			get
			{
				if (!m_Enabled || m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy) return false;
				MonoBehaviour script = this as MonoBehaviour;
				return (object)script == null || script.m_Awoken;
			}
		}

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				MonoBehaviour script = this as MonoBehaviour;
				if ((object)script == null || m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy || !script.m_Awoken) return;
				if (value) EngineLoop.Enable(script);
				else EngineLoop.CallMessage(script, EngineLoop.Messages.OnDisable);
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_StartQueued;

		public bool useGUILayout { get; set; } = true;

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return EngineLoop.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo method = EngineLoop.FindMethod(GetType(), methodName);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
			IEnumerator routine = method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null) as IEnumerator;
			if (routine == null) return null;
			return EngineLoop.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			if (routine == null) return;
			foreach (Coroutine c in EngineLoop.s_Coroutines.ToArray())
			{
				if (!c.m_Finished && ReferenceEquals(c.m_Owner, this) && ReferenceEquals(c.m_Routine, routine)) c.Stop();
			}
		}

		public void StopCoroutine(Coroutine routine)
		{
			if ((object)routine != null && ReferenceEquals(routine.m_Owner, this)) routine.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in EngineLoop.s_Coroutines.ToArray())
			{
				if (!c.m_Finished && ReferenceEquals(c.m_Owner, this) && c.m_MethodName == methodName) c.Stop();
			}
		}

		public void StopAllCoroutines()
		{
			EngineLoop.StopCoroutinesOf(this);
		}

		// ---- delayed calls ----

		public void Invoke(string methodName, float time)
		{
			EngineLoop.AddInvoke(this, methodName, time, -1f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// Any repeat rate of zero or below gives a single call here, with no check, whereas
			// Unity throws when the rate is below zero or is above zero but no more than 0.00001.
			EngineLoop.AddInvoke(this, methodName, time, repeatRate);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
