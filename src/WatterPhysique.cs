/*
 * Holds a heliSplash Transform slot for assignment in the Unity inspector.
 */
using UnityEngine;

public class WatterPhysique : MonoBehaviour {

	private Rigidbody myCar;
	public Transform heliSplash;
	private GameObject myMission;

	void Start () {
	}
	void OnTriggerEnter (Collider other) {
	}
}
