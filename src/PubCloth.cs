/*
 * Switches the cloth simulation off while Time.timeScale is below 0.1 and back on otherwise, and
 * only writes the enabled flag when it changes.
 */
using UnityEngine;

public class PubCloth : MonoBehaviour {
	InteractiveCloth myCloth;

	void Start ()
	{
		myCloth = GetComponent<InteractiveCloth>();
	}
	
	void Update ()
	{
		if(Time.timeScale < 0.1f){
			if(myCloth.enabled) myCloth.enabled = false;
		}else{
			if(!myCloth.enabled) myCloth.enabled = true;
		}
	}
}
