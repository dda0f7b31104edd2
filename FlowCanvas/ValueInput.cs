/*
 * Input port that takes its value from a bound getter when connected, or from its stored
 * serialized value otherwise. UnBind drops the getter, so reads fall back to the stored value.
 */
using System;

namespace FlowCanvas{

	public class ValueInput<T> : ValueInput{

		private T _value;

		public ValueInput(){}
		public ValueInput(FlowNode parent, string name, string ID) : base(parent, name, ID){}

		public ValueHandler<T> getter{ get; private set; }

		public T value{
			get
			{
				if (getter != null){
					return getter();
				}
				return _value;
			}
		}

		public override object GetValue(){
			return value;
		}

		public override bool isDefaultValue{
			// Checks only the stored value, not a bound getter.
			get {return object.Equals(_value, default(T));}
		}

		public override object serializedValue{
			get {return _value;}
			set {_value = (T)value;}
		}

		public override Type type{
			get {return typeof(T);}
		}

		public override void BindTo(ValueOutput source){
			if (source is ValueOutput<T>){
				getter = (source as ValueOutput<T>).getter;
				return;
			}
			// When the types differ, reads go through a converter, and its boxed result is cast to
			// T each time the value is read.
			var func = TypeConverter.GetConverterFuncFromTo(source.type, typeof(T), source.GetValue);
			getter = ()=> { return (T)func(); };
		}

		public void BindTo(ValueHandler<T> getter){
			this.getter = getter;
		}

		public override void UnBind(){
			getter = null;
		}
	}
}
