/*
 * Carries a flow signal plus an optional parameter bag keyed by name, which tween nodes use to
 * hand targets and values to reader nodes downstream.
 */
using System.Collections.Generic;

namespace FlowCanvas{

	public struct Flow{

		public int ticks;
		public float value;
		public Dictionary<string, object> parameters;

		public Flow(float f){
			ticks = 0;
			value = f;
			parameters = null;
		}

		public static Flow New{
			get {return new Flow(1f);}
		}

		public T ReadParameter<T>(string name){
			object storedValue = default(T);
			if (parameters != null){
				parameters.TryGetValue(name, out storedValue);
			}
			// A missing name, no bag, or a value of another type all give default(T); for example,
			// a boxed int read as long returns 0.
			return storedValue is T? (T)storedValue : default(T);
		}

		public void WriteParameter<T>(string name, T value){
			if (parameters == null){
				parameters = new Dictionary<string, object>();
			}
			parameters[name] = value;
		}
	}
}
