/*
 * A layer 8 collider entering this trigger allows ground contact in the parent RazmotteMain for
 * the rest of the mission, since only Awake sets that flag back to false.
 */
using UnityEngine;

public class RazmotteRunway : MonoBehaviour
{
	RazmotteMain	myMission;

	void Start ()
	{
		myMission = (RazmotteMain) transform.parent.GetComponent (typeof(RazmotteMain));
	}
	
	void OnTriggerEnter (Collider check)
	{
		if (check.gameObject.layer == 8) {
			myMission.setCanGround();
		}
	}
}
