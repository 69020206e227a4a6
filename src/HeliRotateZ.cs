using UnityEngine;

/// <summary>
/// Spins a helicopter rotor about its local Z axis, as HeliRotateY does about Y.
/// </summary>
public class HeliRotateZ : HeliRotateY {

	void Awake () {
		axis = Vector3.forward;
	}
}
