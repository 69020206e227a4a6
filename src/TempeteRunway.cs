/*
 * Tells the parent TempeteMain the runway is reached when an object on layer 8 enters this
 * trigger.
 */
using UnityEngine;

public class TempeteRunway : MonoBehaviour {
	private TempeteMain myMission;
	
	void Start () {
		myMission=(TempeteMain)transform.parent.GetComponent(typeof(TempeteMain));
	}
	
	void OnTriggerEnter(Collider check) {
		if(check.gameObject.layer==8){
			myMission.setCanGround();
		}
	}
}
