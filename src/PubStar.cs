/*
 * Star pickup. A collider on layer 8 deactivates the star, so it cannot be taken twice, and then
 * adds a point through the PubMain on the parent.
 */
using UnityEngine;

public class PubStar : MonoBehaviour {

	PubMain			myMission;

	void Start ()
	{
		myMission = (PubMain) transform.parent.GetComponent (typeof(PubMain));
	}

	void OnTriggerEnter (Collider check)
	{
		if (check.gameObject.layer == 8) {
			gameObject.SetActive (false);
			myMission.getStar ();
		}
	}
}
