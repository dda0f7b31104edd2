/*
 * Abstract output port with a reflection factory that builds a typed ValueOutput<T> when the type
 * is known only at runtime.
 */
using System;

namespace FlowCanvas{

	public abstract class ValueOutput : Port{

		public abstract object GetValue();

		public ValueOutput(){}
		public ValueOutput(FlowNode parent, string name, string ID) : base(parent, name, ID){}

		public static ValueOutput CreateInstance(Type t, FlowNode parent, string name, string ID, ValueHandler<object> getter){
			// A null getter is replaced with one that returns null, so the created port always has
			// a getter.
			if (getter == null){
				getter = ()=> { return null; };
			}
			// For example, t = typeof(float) creates a ValueOutput<float> from these four
			// constructor arguments.
			return (ValueOutput)Activator.CreateInstance(ParadoxNotion.ReflectionTools.RTMakeGenericType(typeof(ValueOutput<>), new Type[]{t}), new object[]{parent, name, ID, getter});
		}
	}
}
