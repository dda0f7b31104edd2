using UnityEngine;
using System;

/// <summary>
/// Holds a value for a tween to animate through the Value property, calling back only on real
/// changes.
/// </summary>
public sealed class TweenTargetValue<T> where T : struct {
	private T val = new T();
	private Action<T> onValueChanged;

	public TweenTargetValue() {

	}

	public TweenTargetValue(T startValue, Action<T> onValueChanged) {
		val = startValue;
		this.onValueChanged = onValueChanged;
	}

	public T Value {
		get {
			return val;
		}
		set {
			// Setting an equal value is ignored, so writing 3 twice reports once.
			if (!value.Equals(val)) {
				val = value;
				if (onValueChanged != null) {
					onValueChanged(val);
				}
			}
		}
	}
}
