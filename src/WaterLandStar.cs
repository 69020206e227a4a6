/*
 * A layer 8 object entering this trigger deactivates the star first, so the parent WaterlandMain's
 * getStar scores it once.
 */
using UnityEngine;

public class WaterLandStar : MonoBehaviour {
	private WaterlandMain myWaterLand;
	void Start () {
		myWaterLand=(WaterlandMain)transform.parent.GetComponent(typeof(WaterlandMain));
	}
	
	void OnTriggerEnter(Collider check) {
		if(check.gameObject.layer==8){
			gameObject.SetActive(false);
			myWaterLand.getStar();
		}
	}
}
