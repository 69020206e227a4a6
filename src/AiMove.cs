/*
 * Turns steering commands into calls on the AiPhysique component of the same object, scaling each
 * input by coefForce (0.7) before it becomes a force channel or tilt goal. Altitude input also
 * sets engine pitch and the speed of the two rotor objects found by name in Start. Update and
 * FixedUpdate forward to AiPhysique's UpdateMe and FixedUpdateMe. Strafe and Tourner store their
 * last inputs to decide which of them sets the pitch goal.
 */
using UnityEngine;

public class AiMove : MonoBehaviour {

	private AiPhysique aiPhysique;
	
	private float rotYPadValue 		= 0f;
	private float rotYAccValue 		= 0f;

	private AudioSource 		thisAudio;
	private HeliRotateY  		rotatePale1;
	private HeliRotateZ  		rotatePale2;
	private float coefForce = 0.7f;
	
	void Start () {
		
		thisAudio = audio;
			
		aiPhysique 	= (AiPhysique) this.gameObject.GetComponent(typeof(AiPhysique));
		
		rotatePale1 = (HeliRotateY) GameObject.Find("ai_pale1").GetComponent(typeof(HeliRotateY));
		rotatePale2 = (HeliRotateZ) GameObject.Find("ai_pale2").GetComponent(typeof(HeliRotateZ));
	}
	
	void Update () {

		aiPhysique.UpdateMe();
	}


	void FixedUpdate() {

		aiPhysique.FixedUpdateMe();
	}
	
	
	public void Altitude(float force) {
		
		aiPhysique.setForce(2, force*coefForce);
		// Force 0 gives pitch 1 and force 1 gives 1.5.
		thisAudio.pitch = force/2 + 1;
		rotatePale1.setSpeed(force);
		rotatePale2.setSpeed(force);
		
	}
	
	public void Strafe(float force) {
		
		aiPhysique.setForce(4, force*coefForce);
		
		if (Mathf.Abs(rotYPadValue)<0.4f)
			aiPhysique.setGoalRotY(force*coefForce);

		rotYAccValue = force;

	}
	
	public void Avancer(float force) {
		
		aiPhysique.setForce(3, force*coefForce);
		aiPhysique.setGoalRotZ(force*coefForce);
	}

	
	public void Tourner(float force) {
		
		aiPhysique.setForce(1, force*coefForce);
		rotYPadValue = force;

		// The turn input sets the pitch goal when strafe input is below 0.4 or the turn input
		// itself exceeds 0.6.
		if (Mathf.Abs(rotYAccValue)<0.4f || Mathf.Abs(rotYPadValue)>0.6f)
			aiPhysique.setGoalRotY(force*coefForce);

	}

	public void Uturn(int sens) {
		aiPhysique.fctMakeDemiTour(sens);
	}
	
	public void AllStop() {
		aiPhysique.setForce(1, 0);
		aiPhysique.setForce(2, 0);
		aiPhysique.setForce(3, 0);
		aiPhysique.setForce(4, 0);
		aiPhysique.setGoalRotY(0);
		aiPhysique.setGoalRotZ(0);
	}
	
}
