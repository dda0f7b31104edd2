// Stand-in for NodeCanvas.Framework's blackboard, variables and BBParameter (outside library, not rebuilt): named,
// typed variables that graphs and their nodes read and write.
using System;
using System.Collections.Generic;
using System.Linq;

namespace NodeCanvas.Framework{

	public interface IBlackboard{
		Variable<T> GetVariable<T>(string varName);
		T GetValue<T>(string varName);
		Variable SetValue(string varName, object value);
		string[] GetVariableNames();
	}

	///A named value on a blackboard.
	[Serializable]
	abstract public class Variable{
		public string name{ get; internal set; }
		abstract public object objectValue{ get; set; }
		abstract public Type varType{ get; }
	}

	[Serializable]
	public class Variable<T> : Variable{
		public T value;

		public override object objectValue{
			get {return value;}
			set {this.value = (T)value;}
		}

		public override Type varType{
			get {return typeof(T);}
		}
	}

	///Holds variables by name, in the order they were added.
	[Serializable]
	public class Blackboard : IBlackboard{

		private readonly List<Variable> m_Variables = new List<Variable>();

		private Variable Find(string varName){
			for (int i = 0; i < m_Variables.Count; i++){
				if (m_Variables[i].name == varName){
					return m_Variables[i];
				}
			}
			return null;
		}

		///The variable of that name when it holds a T, else null.
		public Variable<T> GetVariable<T>(string varName){
			return Find(varName) as Variable<T>;
		}

		///The variable's value, or default(T) when there is no such variable or its value is not a T.
		public T GetValue<T>(string varName){
			var variable = Find(varName);
			if (variable == null){
				return default(T);
			}
			var typed = variable as Variable<T>;
			if (typed != null){
				return typed.value;
			}
			var value = variable.objectValue;
			return value is T? (T)value : default(T);
		}

		///Writes a variable; a new one is typed after the value (object for null). Writing a value of another
		///type into an existing variable throws InvalidCastException.
		public Variable SetValue(string varName, object value){
			var variable = Find(varName);
			if (variable == null){
				var type = value != null? value.GetType() : typeof(object);
				variable = (Variable)Activator.CreateInstance(typeof(Variable<>).MakeGenericType(type));
				variable.name = varName;
				m_Variables.Add(variable);
			}
			variable.objectValue = value;
			return variable;
		}

		public string[] GetVariableNames(){
			return m_Variables.Select(variable => variable.name).ToArray();
		}

		///A blackboard with copies of these variables (the values are copied shallowly).
		public Blackboard Clone(){
			var clone = new Blackboard();
			foreach (var variable in m_Variables){
				var copy = (Variable)Activator.CreateInstance(variable.GetType());
				copy.name = variable.name;
				copy.objectValue = variable.objectValue;
				clone.m_Variables.Add(copy);
			}
			return clone;
		}
	}

	///A node field that holds a value of type T.
	[Serializable]
	public class BBParameter<T>{
		public T value;

		public BBParameter(){}
		public BBParameter(T value){
			this.value = value;
		}

		///True when there is no value; a destroyed engine object counts as none.
		public bool isNull{
			get
			{
				var unityObject = value as UnityEngine.Object;
				if (!ReferenceEquals(unityObject, null)){
					return unityObject == null;
				}
				return value == null;
			}
		}
	}
}
