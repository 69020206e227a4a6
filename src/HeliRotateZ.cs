using UnityEngine;

/// <summary>
/// Spins a helicopter tail rotor about its local Z axis: an idle speed plus a share set by the AI's
/// lift force (about -1..1).
/// </summary>
public class HeliRotateZ : MonoBehaviour {

	public float idleSpeed = 1000f;		// degrees per second at force 0
	public float forceSpeed = 500f;		// degrees per second added at force 1
	private float speed = 0f;

	public void setSpeed (float force) {
		speed = force;
	}

	void Update () {
		transform.Rotate (0f, 0f, (idleSpeed + speed * forceSpeed) * Time.deltaTime);
	}
}
