using UnityEngine;

/// <summary>
/// Spins a helicopter rotor about its local Y axis: an idle speed plus a share set by the AI's lift
/// force (about -1..1). HeliRotateZ spins about Z.
/// </summary>
public class HeliRotateY : MonoBehaviour {

	public float idleSpeed = 1000f;		// degrees per second at force 0
	public float forceSpeed = 500f;		// degrees per second added at force 1
	private float speed = 0f;
	protected Vector3 axis = Vector3.up;

	public void setSpeed (float force) {
		speed = force;
	}

	void Update () {
		transform.Rotate (axis * (idleSpeed + speed * forceSpeed) * Time.deltaTime);
	}
}
