/*
 * An object on layer 8 entering this trigger hides the star and scores it on the parent
 * TempeteMain.
 */
using UnityEngine;

public class TempeteStar : MonoBehaviour {
	
	private TempeteMain myMission;
	void Start () {
		myMission=(TempeteMain)transform.parent.GetComponent(typeof(TempeteMain));
	}

	void OnTriggerEnter(Collider check) {
		if(check.gameObject.layer==8){
			gameObject.SetActive(false);
			myMission.getStar();
		}
	}
}
