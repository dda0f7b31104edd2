// Stand-in for Unity's UnityEngine.Object (engine not rebuilt): identity, names, "destroyed equals null",
// Destroy at end of frame, Instantiate (clones a GameObject tree with its components) and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public partial class Object
	{
		static int s_NextInstanceID;

		internal int m_InstanceID;
		internal string m_Name = "";
		internal bool m_Destroyed;

		public Object()
		{
			Register();
		}

		internal void Register()
		{
			m_InstanceID = ++s_NextInstanceID;
			m_Destroyed = false;
			EngineLoop.s_Objects[m_InstanceID] = this;
		}

		public string name
		{
			get
			{
				Component component = this as Component;
				if ((object)component != null && (object)component.m_GameObject != null) return component.m_GameObject.m_Name;
				return m_Name;
			}
			set
			{
				Component component = this as Component;
				if ((object)component != null && (object)component.m_GameObject != null) component.m_GameObject.m_Name = value;
				else m_Name = value;
			}
		}

		public HideFlags hideFlags { get; set; }

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.m_Destroyed;
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = IsNull(x), yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return m_InstanceID; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- destruction ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Takes effect at the end of the frame (or of the first frame at least t seconds later).
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			EngineLoop.s_PendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + Math.Max(0f, t)));
		}

		public static void DestroyImmediate(Object obj)
		{
			EngineLoop.DestroyNow(obj);
		}

		// Keeps an object alive across scene loads; this build never unloads a scene, so every object already lives on.
		public static void DontDestroyOnLoad(Object target)
		{
		}

		// ---- finding ----

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in EngineLoop.s_Objects.Values)
			{
				if (type.IsInstanceOfType(o) && IsFindable(o)) return o;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Object o in EngineLoop.s_Objects.Values)
			{
				T t = o as T;
				if ((object)t != null && IsFindable(o)) found.Add(t);
			}
			return found.ToArray();
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (Object o in EngineLoop.s_Objects.Values)
			{
				if (type.IsInstanceOfType(o) && IsFindable(o)) found.Add(o);
			}
			return found.ToArray();
		}

		// Objects of inactive GameObjects are not found, as in Unity.
		static bool IsFindable(Object o)
		{
			if (o.m_Destroyed) return false;
			GameObject go = o as GameObject;
			if ((object)go != null) return go.activeInHierarchy;
			Component c = o as Component;
			if ((object)c != null) return (object)c.m_GameObject != null && c.m_GameObject.activeInHierarchy;
			return true;
		}

		// ---- instantiation ----

		public static Object Instantiate(Object original)
		{
			return CloneObject(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return CloneObject(original, null, true, position, rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return CloneObject(original, parent, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)CloneObject(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)CloneObject(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)CloneObject(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)CloneObject(original, parent, true, position, rotation);
		}

		static Object CloneObject(Object original, Transform parent, bool placeInWorld, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");

			GameObject sourceGo = original as GameObject;
			Component sourceComponent = original as Component;
			if ((object)sourceGo == null && (object)sourceComponent != null) sourceGo = sourceComponent.m_GameObject;

			if ((object)sourceGo == null)
			{
				// A plain asset (material, texture, data object): a field-by-field copy.
				Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
				Dictionary<object, object> plainMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				plainMap[original] = copy;
				CopyFields(original, copy, typeof(Object), plainMap);
				copy.Register();
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(sourceGo, map);
			clone.m_Name = sourceGo.m_Name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
			{
				Component from = pair.Key as Component;
				if ((object)from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, null, map);
			}

			Transform cloneTransform = clone.m_Transform;
			Transform sourceTransform = sourceGo.m_Transform;
			if ((object)parent != null)
			{
				cloneTransform.SetParentInternal(parent);
				if (placeInWorld)
				{
					cloneTransform.position = position;
					cloneTransform.rotation = rotation;
				}
			}
			else if (placeInWorld)
			{
				cloneTransform.m_LocalPosition = position;
				cloneTransform.m_LocalRotation = rotation;
			}
			else
			{
				cloneTransform.m_LocalPosition = sourceTransform.position;
				cloneTransform.m_LocalRotation = sourceTransform.rotation;
			}

			// The clone was built inactive so no script ran half-copied; now it wakes like the original would.
			clone.m_ActiveSelf = sourceGo.m_ActiveSelf;
			if (clone.activeInHierarchy) EngineLoop.Activate(clone);

			if ((object)sourceComponent != null) return (Object)map[sourceComponent];
			return clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.m_Name, false);
			go.m_ActiveSelf = false;
			go.m_Tag = source.m_Tag;
			go.layer = source.layer;
			map[source] = go;
			map[source.m_Transform] = go.m_Transform;
			go.m_Transform.m_LocalPosition = source.m_Transform.m_LocalPosition;
			go.m_Transform.m_LocalRotation = source.m_Transform.m_LocalRotation;
			go.m_Transform.m_LocalScale = source.m_Transform.m_LocalScale;
			foreach (Component c in source.m_Components)
			{
				if (c is Transform) continue;
				Component copy = EngineLoop.CreateComponentInstance(c.GetType());
				Behaviour behaviour = copy as Behaviour;
				if ((object)behaviour != null) behaviour.m_Enabled = ((Behaviour)c).m_Enabled;
				go.AttachComponent(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.m_Transform.m_Children)
			{
				GameObject childCopy = CloneTree(child.m_GameObject, map);
				childCopy.m_ActiveSelf = child.m_GameObject.m_ActiveSelf;
				childCopy.m_Transform.SetParentInternal(go.m_Transform);
			}
			return go;
		}

		// Copies the instance fields declared below the engine's own base classes (stopAt excluded).
		static void CopyFields(object from, object to, Type stopAt, Dictionary<object, object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				if (type == stopAt || IsEngineBase(type)) break;
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsInitOnly && field.IsLiteral) continue;
					// Every instance field is copied here, private and NonSerialized ones
					// included, unlike Unity, whose Instantiate copies only the fields its
					// serializer writes and leaves the rest at their initial values.
					field.SetValue(to, Remap(field.GetValue(from), map));
				}
			}
		}

		static bool IsEngineBase(Type type)
		{
			return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour)
				|| type == typeof(MonoBehaviour) || type == typeof(Transform) || type == typeof(GameObject);
		}

		// References into the cloned tree point at the clone; arrays, lists and the project's own serializable
		// classes are copied (as the engine's serializer does); anything else is shared.
		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (map.TryGetValue(value, out mapped)) return mapped;
			if (value is Object || value is string) return value;
			Type type = value.GetType();
			if (type.IsValueType) return value;

			Array array = value as Array;
			if (array != null)
			{
				Array arrayCopy = (Array)array.Clone();
				map[value] = arrayCopy;
				Type element = type.GetElementType();
				if (!element.IsPrimitive && !element.IsEnum && element != typeof(string) && arrayCopy.Rank == 1)
				{
					for (int i = 0; i < arrayCopy.Length; i++) arrayCopy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return arrayCopy;
			}

			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)value;
				IList listCopy = (IList)Activator.CreateInstance(type, list.Count);
				map[value] = listCopy;
				foreach (object item in list) listCopy.Add(Remap(item, map));
				return listCopy;
			}

			if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly == typeof(Object).Assembly && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				map[value] = copy;
				CopyFields(value, copy, null, map);
				return copy;
			}
			return value;
		}
	}
}
