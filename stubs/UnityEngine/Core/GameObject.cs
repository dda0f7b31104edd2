// Stand-in for Unity's UnityEngine.GameObject (engine not rebuilt): the scene object holding a Transform and
// components; activation drives the scripts' Awake/OnEnable/OnDisable.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal bool m_Destroying;

		public GameObject() : this("New Game Object", true)
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			if (components == null) return;
			foreach (Type type in components) AddComponent(type);
		}

		internal GameObject(string name, bool unused)
		{
			m_Name = name ?? "";
			m_Transform = new Transform();
			AttachComponent(m_Transform);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return m_Transform; } }

		/// <summary>
		/// Any int is stored here, unlike Unity, which accepts only layers 0 to 31 and logs an
		/// error for other values.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted as a tag in this stub, unlike Unity, which throws when the
			// tag is not defined in the project.
			set { m_Tag = value ?? "Untagged"; }
		}

		public bool activeSelf { get { return m_ActiveSelf; } }

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed) return false;
				for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf) return false;
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value) return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			bool isActive = activeInHierarchy;
			if (wasActive == isActive) return;
			if (isActive) EngineLoop.Activate(this);
			else EngineLoop.Deactivate(this);
		}

		// ---- components ----

		internal void AttachComponent(Component component)
		{
			component.m_GameObject = this;
			m_Components.Add(component);
			MonoBehaviour script = component as MonoBehaviour;
			if ((object)script != null) EngineLoop.s_Behaviours.Add(script);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (m_Destroyed) return null;
			if (componentType == typeof(Transform)) return m_Transform;
			foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (needed != null && needed != componentType && (object)GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component component = EngineLoop.CreateComponentInstance(componentType);
			if (component is MonoBehaviour) SerializedFields.FillSerializedFields(component);
			AttachComponent(component);
			MonoBehaviour script = component as MonoBehaviour;
			if ((object)script != null && activeInHierarchy) EngineLoop.Awaken(script);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c;
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = GetComponentInChildren(typeof(T), includeInactive);
			return (object)c == null ? default(T) : (T)(object)c;
		}

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return null;
			return FindInChildren(type, includeInactive);
		}

		Component FindInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && !m_ActiveSelf) return null;
			Component own = GetComponent(type);
			if ((object)own != null) return own;
			foreach (Transform child in m_Transform.m_Children)
			{
				Component found = child.m_GameObject.FindInChildren(type, includeInactive);
				if ((object)found != null) return found;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			if (includeInactive || activeInHierarchy) CollectInChildren(found, includeInactive);
			return found.ToArray();
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			if (includeInactive || activeInHierarchy) CollectInChildren(found, type, includeInactive);
			return found.ToArray();
		}

		void CollectInChildren<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !m_ActiveSelf) return;
			foreach (Component c in m_Components)
			{
				if (c is T && !c.m_Destroyed) found.Add((T)(object)c);
			}
			foreach (Transform child in m_Transform.m_Children) child.m_GameObject.CollectInChildren(found, includeInactive);
		}

		void CollectInChildren(List<Component> found, Type type, bool includeInactive)
		{
			if (!includeInactive && !m_ActiveSelf) return;
			foreach (Component c in m_Components)
			{
				if (type.IsInstanceOfType(c) && !c.m_Destroyed) found.Add(c);
			}
			foreach (Transform child in m_Transform.m_Children) child.m_GameObject.CollectInChildren(found, type, includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				GameObject go = t.m_GameObject;
				if (!go.activeInHierarchy) continue;
				T found = go.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		// ---- messages ----

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour script = c as MonoBehaviour;
				if ((object)script == null || script.m_Destroyed) continue;
				if (EngineLoop.InvokeByName(script, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- finding ----

		// A name, or a path of names separated by '/' (a leading '/' means a root object).
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.IndexOf('/') >= 0)
			{
				bool rootOnly = name.StartsWith("/");
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash);
				string rest = slash < 0 ? null : path.Substring(slash + 1);
				foreach (Object o in EngineLoop.s_Objects.Values)
				{
					GameObject go = o as GameObject;
					if ((object)go == null || go.m_Destroyed || go.m_Name != first) continue;
					if (rootOnly && (object)go.m_Transform.m_Parent != null) continue;
					if (rest == null)
					{
						if (go.activeInHierarchy) return go;
						continue;
					}
					Transform found = go.m_Transform.Find(rest);
					if ((object)found != null && found.m_GameObject.activeInHierarchy) return found.m_GameObject;
				}
				return null;
			}
			foreach (Object o in EngineLoop.s_Objects.Values)
			{
				GameObject go = o as GameObject;
				if ((object)go != null && !go.m_Destroyed && go.m_Name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined simply finds nothing and gives null in this stub, unlike
			// Unity, which throws.
			foreach (Object o in EngineLoop.s_Objects.Values)
			{
				GameObject go = o as GameObject;
				if ((object)go != null && !go.m_Destroyed && go.m_Tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}
	}
}
