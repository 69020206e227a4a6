/*
 * Star pickup. A layer 8 collider hides the star and adds a point through the parent RazmotteMain,
 * which ignores stars after the mission ends.
 */
using UnityEngine;

public class RazmotteStar : MonoBehaviour {

	RazmotteMain	myMission;

	void Start ()
	{
		myMission = (RazmotteMain) transform.parent.GetComponent (typeof(RazmotteMain));
	}

	void OnTriggerEnter (Collider check)
	{
		if (check.gameObject.layer == 8) {
			gameObject.SetActive (false);
			myMission.getStar ();
		}
	}
}
