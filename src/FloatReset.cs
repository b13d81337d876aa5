/*
 * Wraps a float that can be changed freely and restored by Reset to the value given at
 * construction.
 */
using UnityEngine;

public class FloatReset {
	float floatValue;
	float resetValue;

	public FloatReset(float resetValue) {
		floatValue = resetValue;
		this.resetValue = resetValue;
	}

	public float value {
		get {
			return floatValue;
		}

		set {
			floatValue = value;
		}
	}

	public void Reset() {
		floatValue = resetValue;
	}
}
