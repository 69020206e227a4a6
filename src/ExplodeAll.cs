/*
 * Breaks an aircraft apart on a crash by hiding the intact fuselage and showing pre-split part
 * objects, which Start deactivates, so Explode must run after Start. Explode sets the global step
 * to failed and plays the crash sound. For nonzero force it throws off the first-hit part at once
 * and, by chance and force level, schedules other parts 0.2 seconds later through Invoke. Each
 * object in DetachDetailObject is also unparented and thrown with its own rigidbody.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplodeAll : MonoBehaviour {

	/// <summary>
	/// Multiplies the forward impulse of detached parts; -1 throws them the opposite way.
	/// </summary>
	public int OrientationPlane = 1;
	
	public GameObject OriginFuselage;
	public GameObject AileLeft;
	public GameObject AileRight;
	public GameObject FuselageMain;
	public GameObject FuselageRear;
	public List<GameObject> DetachDetailObject;
	
	void Start () {

		AileLeft.gameObject.SetActive(false);
		AileRight.gameObject.SetActive(false);
		FuselageMain.gameObject.SetActive(false);
		FuselageRear.gameObject.SetActive(false);
		
	}
	
	public void Explode(Config.PieceEnum FirstTouch, int Force) {

		if (Config.DEBUG) Utils.Log("CRASH FORCE "+Force);
		Config.Step = Config.stepFinFailed;
		// Volume follows force from 0.2 at 0 to 0.6 at 3; force 1 gives about 0.33, and Lerp holds
		// force above 3 at 0.6.
		audio.volume = Mathf.Lerp(0.2f,0.6f, (float)Force/3);
		audio.Play();

		// Force 0 stops after the sound, leaving the model whole.
		if (Force==0)
			return;
		
		OriginFuselage.SetActive(false);
		
		AileLeft.gameObject.SetActive(true);
		AileRight.gameObject.SetActive(true);
		FuselageMain.gameObject.SetActive(true);
		FuselageRear.gameObject.SetActive(true);

		if (FirstTouch==Config.PieceEnum.AileLeft) {
			DetachAileLeft();
			// Each follow-up needs a passing Utils.nbRandomIf() and enough force: 2 or more for
			// the other wing, 3 or more for the rear. Invoke finds the method by its string name,
			// so renaming a Detach method breaks these calls silently.
			if (Utils.nbRandomIf() && Force>=2) Invoke ("DetachAileRight", 0.2f );
			if (Utils.nbRandomIf() && Force>=3) Invoke ("DetachFuselageRear", 0.2f );
		}
		else
		if (FirstTouch==Config.PieceEnum.AileRight) {
			DetachAileRight();
			if (Utils.nbRandomIf() && Force>=2) Invoke ("DetachAileLeft", 0.2f );
			if (Utils.nbRandomIf() && Force>=3) Invoke ("DetachFuselageRear", 0.2f );
		}
		else
		if (FirstTouch==Config.PieceEnum.FuselageMain || FirstTouch==Config.PieceEnum.FuselageRear) {
			DetachFuselageRear();
			if (Utils.nbRandomIf() && Force>=2) Invoke ("DetachAileRight", 0.2f );
			if (Utils.nbRandomIf() && Force>=3) Invoke ("DetachAileLeft", 0.2f );
		}
		
		
		foreach(GameObject element in DetachDetailObject) {
			// A Rigidbody is added only when missing, but a BoxCollider is added every time.
			if (element.rigidbody==null)
					element.AddComponent<Rigidbody>();
			element.AddComponent<BoxCollider>();
			element.transform.parent = null;
			element.rigidbody.mass = 10;
			element.rigidbody.drag = 0.1f;
			element.rigidbody.AddForce(0, 150+Utils.nbRandom(100) , 0,ForceMode.Impulse);
			element.rigidbody.AddRelativeForce(Utils.nbRandom(50)*Utils.nbRandomSens(), 0 ,20+Utils.nbRandomSens()*Utils.nbRandom(50) , ForceMode.Impulse);
			element.rigidbody.AddTorque(30*Utils.nbRandomSens(),30*Utils.nbRandomSens(),30*Utils.nbRandomSens(), ForceMode.Impulse);			
		}
	}
	
	/// <summary>
	/// Unparents the wing so it moves on its own and gives it a rigidbody and box collider. It then
	/// throws the wing up by 150 plus a random amount, sideways and along its forward axis scaled
	/// by OrientationPlane, with random spin.
	/// </summary>
	void DetachAileLeft() {
		AileLeft.transform.parent = null;
		AileLeft.AddComponent<Rigidbody>();
		AileLeft.AddComponent<BoxCollider>();
		AileLeft.rigidbody.mass = 10;
		AileLeft.rigidbody.drag = 1;
		AileLeft.rigidbody.AddForce(0, 150+Utils.nbRandom(100) , 0,ForceMode.Impulse);
		AileLeft.rigidbody.AddRelativeForce(Utils.nbRandom(50)*Utils.nbRandomSens(), 0 ,OrientationPlane*(40+Utils.nbRandom(40)) , ForceMode.Impulse);
		AileLeft.rigidbody.AddTorque(30*Utils.nbRandomSens(),30*Utils.nbRandomSens(),30*Utils.nbRandomSens(), ForceMode.Impulse);			
	}
	
	void DetachAileRight() {
		AileRight.transform.parent = null;
		AileRight.AddComponent<Rigidbody>();
		AileRight.AddComponent<BoxCollider>();
		AileRight.rigidbody.mass = 10;
		AileRight.rigidbody.drag = 1;
		AileRight.rigidbody.AddForce(0, 150+Utils.nbRandom(100) , 0,ForceMode.Impulse);
		AileRight.rigidbody.AddRelativeForce(Utils.nbRandom(50)*Utils.nbRandomSens(), 0 ,OrientationPlane*(40+Utils.nbRandom(40)) , ForceMode.Impulse);
		AileRight.rigidbody.AddTorque(30*Utils.nbRandomSens(),30*Utils.nbRandomSens(),30*Utils.nbRandomSens(), ForceMode.Impulse);			
		
	}
	
	void DetachFuselageRear() {
		FuselageRear.transform.parent = null;
		FuselageRear.AddComponent<Rigidbody>();
		FuselageRear.AddComponent<BoxCollider>();
		FuselageRear.rigidbody.mass = 10;
		FuselageRear.rigidbody.drag = 1;
		FuselageRear.rigidbody.AddForce(0, 150+Utils.nbRandom(100) , 0,ForceMode.Impulse);
		FuselageRear.rigidbody.AddRelativeForce(Utils.nbRandom(50)*Utils.nbRandomSens(), 0 , OrientationPlane*(40+Utils.nbRandom(40)) , ForceMode.Impulse);
		FuselageRear.rigidbody.AddTorque(30*Utils.nbRandomSens(),30*Utils.nbRandomSens(),30*Utils.nbRandomSens(), ForceMode.Impulse);			
	}
	
	/// <summary>
	/// Same as the other detach methods but with a smaller upward base of 30 and no forward base.
	/// </summary>
	void DetachCorps() {
		FuselageMain.transform.parent = null;
		FuselageMain.AddComponent<Rigidbody>();
		FuselageMain.AddComponent<BoxCollider>();
		FuselageMain.rigidbody.mass = 10;
		FuselageMain.rigidbody.drag = 1;
		FuselageMain.rigidbody.AddForce(0, 30+Utils.nbRandom(100) , 0,ForceMode.Impulse);
		FuselageMain.rigidbody.AddRelativeForce(Utils.nbRandom(50)*Utils.nbRandomSens(), 0 , OrientationPlane*(0+Utils.nbRandom(40)) , ForceMode.Impulse);
		FuselageMain.rigidbody.AddTorque(30*Utils.nbRandomSens(),30*Utils.nbRandomSens(),30*Utils.nbRandomSens(), ForceMode.Impulse);			
	}
	
}
