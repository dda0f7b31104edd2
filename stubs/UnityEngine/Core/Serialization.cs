// Stand-in for Unity's serializer as it acts on a script added at run time (engine not rebuilt): a
// serialized field that holds no value gets what Unity's serializer gives it: an empty string, array
// or list, or a new instance of a [Serializable] class; a reference to a Unity object stays null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class SerializedFields
	{
		const int MaxDepth = 7;

		internal static void FillSerializedFields(object target, int depth = 0)
		{
			if (depth > MaxDepth) return;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(field) || field.GetValue(target) != null) continue;
					object value = EmptyValue(field.FieldType, depth);
					if (value != null) field.SetValue(target, value);
				}
			}
		}

		static bool IsSerialized(FieldInfo field)
		{
			if (field.IsInitOnly || field.IsLiteral || field.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return field.IsPublic || field.IsDefined(typeof(SerializeField), false);
		}

		static object EmptyValue(Type type, int depth)
		{
			if (type == typeof(string)) return "";
			if (type.IsArray && type.GetArrayRank() == 1) return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
			if (type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
				&& !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object value = Activator.CreateInstance(type);
				FillSerializedFields(value, depth + 1);
				return value;
			}
			return null;
		}
	}
}
