using UnityEngine;

/// <summary>
/// Lets the aircraft fly only after it passes this zone at the end of the runway.
/// </summary>
public class TakeoffZone : MonoBehaviour
{
	
	TakeoffMain			myCheckmain;
	// Il faut que la vitesse sois valider par une position ici, en bout de piste, avant de franchir le checkPoint même
	
	void Awake ()
	{
// TakeoffMain is expected two levels up in the hierarchy.
myCheckmain = (TakeoffMain) transform.parent.parent.GetComponent (typeof(TakeoffMain));
	}
	
	void OnTriggerEnter (Collider check)
	{
		if(Config.Step != EnumStep.PlayStade){return;}
		
		// Only colliders on layer 8 during PlayStade enable flight.
		if (check.gameObject.layer == 8) {
			myCheckmain.TakeOffZone ();
		}
	}
}
