/*
 * Integrates four force channels into clamped speeds that decay toward zero. FixedUpdateMe handles
 * altitude, forward and strafe and sets the rigidbody velocity relative to the object's yaw, while
 * UpdateMe handles yaw by rotating the transform. UpdateMe also eases the roll and pitch of the
 * object named AIModele toward goals from setGoalRotZ and setGoalRotY. fctMakeDemiTour starts a
 * scripted turn that replaces yaw integration until it ends. Limits are scaled once in Start, so
 * later changes to ratioSpeed have no effect.
 */
using UnityEngine;

public class AiPhysique : MonoBehaviour {

	
	private Rigidbody 		thisRigidbody;
	private Transform 		thisTransform;
	
	public  float  forceX = 0f;
	public  float  forceY = 0f;
	public  float  forceZ = 0f;
	public  float  forceXZ = 0f;
	
	public  float  vitesseX = 0f;
	public  float  vitesseY = 0f;
	public  float  vitesseZ = 0f;
	public  float  vitesseXZ = 0f;
	
	private Vector3 moveVel = new Vector3();

	private Transform modelHeli;
	
	public float ratioSpeed = 1f;
	
	public  float MAXPSEED_ALTITUDE 		= 7.7f;
	public  float MAXPSEED_ROTATION 		= 49f;
	public  float MAXPSEED_TRANSLATION		= 8.8f;
	public  float MAXPSEED_STRAFE			= 7.2f;
	
	public  float ATTENUATION_TRANSLATION	= 6.25f;
	public  float ATTENUATION_ALTITUDE 		= 5.8f;
	public  float ATTENUATION_ROTATION 		= 35f;
	public  float ATTENUATION_ROTATION0 	= 20f;
	
	public  float ACCELERATION_TRANSLATION  = 25f;
	public  float ACCELERATION_ALTITUDE 	= 15f;
	public  float ACCELERATION_ROTATION 	= 139f;

	public  float MAX_ROTATION_Z		 	= 14;
	public  float MAX_ROTATION_Y		 	= 13f;
	public  float MAX_ACCROTATION_HELIZ  	= 20f;
	public  float MAX_ACCROTATION_HELIY  	= 15f;

	void Start() {

		thisRigidbody = rigidbody;
		thisTransform = transform;
		
		modelHeli = 	 		 	  	  GameObject.Find("AIModele").transform;

		// Forward top speed gets an extra 2% before ratioSpeed; with ratioSpeed 1, 8.8 becomes
		// 8.976 and altitude acceleration 15 becomes 10.5.
		MAXPSEED_TRANSLATION 		*= (1.02f);
		
		MAXPSEED_ALTITUDE 			*= ratioSpeed;
		MAXPSEED_ROTATION 			*= ratioSpeed;
		MAXPSEED_TRANSLATION 		*= ratioSpeed;
		MAXPSEED_STRAFE 			*= ratioSpeed;

		ACCELERATION_ALTITUDE 		*= 7f/10f;
		ACCELERATION_ROTATION 		*= 9f/10f;
		ACCELERATION_TRANSLATION 	*= 9f/10f;
		
	}
	
	
	
	public void FixedUpdateMe() {
		
		float delatTime = Time.fixedDeltaTime;
		
		moveVel.x = moveVel.y = moveVel.z = 0;
		vitesseY += forceY * delatTime;
		if (vitesseY >  MAXPSEED_ALTITUDE ) vitesseY =  MAXPSEED_ALTITUDE;
		if (vitesseY < -MAXPSEED_ALTITUDE ) vitesseY = -MAXPSEED_ALTITUDE;
		
		// Each step removes a fixed amount of speed, so input must exceed the decay to accelerate;
		// with a 0.02 s step, altitude loses 0.116 per step.
		if (vitesseY!=0) vitesseY = attenuation(vitesseY, ATTENUATION_ALTITUDE * delatTime);
		moveVel.y = vitesseY;
		
		
		vitesseZ += forceZ * delatTime;
		if (vitesseZ >  MAXPSEED_TRANSLATION )  vitesseZ =  MAXPSEED_TRANSLATION;
		if (vitesseZ < -MAXPSEED_TRANSLATION )  vitesseZ = -MAXPSEED_TRANSLATION;
		
		if (vitesseZ!=0) vitesseZ = attenuation(vitesseZ, ATTENUATION_TRANSLATION * delatTime);
		// Forward speed is projected on the yaw: at yaw 0 it moves along +Z, at yaw 90 along +X.
		moveVel.x =  vitesseZ * Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		moveVel.z =  vitesseZ * Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		
				
		vitesseXZ += forceXZ * delatTime;
		if (vitesseXZ >  MAXPSEED_STRAFE ) vitesseXZ =  MAXPSEED_STRAFE;
		if (vitesseXZ < -MAXPSEED_STRAFE ) vitesseXZ = -MAXPSEED_STRAFE;
		
		if (vitesseXZ!=0) vitesseXZ = attenuation(vitesseXZ, ATTENUATION_TRANSLATION* delatTime);
		// Strafe is perpendicular to forward: at yaw 0 it moves along +X, at yaw 90 along -Z.
		moveVel.x += vitesseXZ * Mathf.Cos(thisTransform.eulerAngles.y*Mathf.Deg2Rad);
		moveVel.z -= vitesseXZ* Mathf.Sin(thisTransform.eulerAngles.y*Mathf.Deg2Rad);

		if (!thisRigidbody.isKinematic)
			thisRigidbody.velocity = moveVel;
	}
	
	public void UpdateMe() {

		if (makeDemiTour==0) {
			vitesseX += forceX * Time.deltaTime;
			if (vitesseX >  MAXPSEED_ROTATION ) vitesseX =  MAXPSEED_ROTATION;
			if (vitesseX < -MAXPSEED_ROTATION ) vitesseX = -MAXPSEED_ROTATION;
			
			if (vitesseX!=0) vitesseX = attenuation(vitesseX, ATTENUATION_ROTATION* Time.deltaTime);
			thisTransform.Rotate( new Vector3(0, (Time.deltaTime) * vitesseX, 0));
		}
		else {
			if (demiTourOnce==0) {
				demiTourOnce = 1;
				lastposition = 0;
			}
			// The count rises 114 per second and tmpY = 90 × (1 − cos count) × direction, easing
			// from 0 toward 180 degrees. At count 165, after about 1.45 s, tmpY is about 177 and
			// the remaining motion passes to vitesseX as 30 degrees per second.
			demiTourCount += 114*Time.deltaTime;
			float tmpY = 90*(Mathf.Cos(demiTourCount*Mathf.Deg2Rad - Mathf.PI) +1) * makeDemiTour;
			if (demiTourCount>=165) {
				forceX = 0;
				vitesseX = 30 * makeDemiTour;
				makeDemiTour = 0;
			}
			else
			if (demiTourCount>100) {
				goalRotHeliY = 0;
			}
			// Only the change since the last frame is applied, so the total rotation over the turn
			// equals tmpY.
			thisTransform.Rotate( new Vector3(0, tmpY - lastposition, 0));
			lastposition = tmpY;
		}
		
		Vector3 RotGoal = modelHeli.eulerAngles;
		RotGoal.x = rotateHeliZ( Time.deltaTime );
		RotGoal.z = -rotateHeliY( Time.deltaTime );
		modelHeli.eulerAngles = RotGoal;

	}

	/// <summary>
	/// Moves roll toward its goal by 1.5 × the gap per second, capped at MAX_ACCROTATION_HELIZ per
	/// second: a gap of 10 at 0.02 s gives 0.3, under the 0.4 cap. It stops moving outward once
	/// past ±MAX_ROTATION_Z.
	/// </summary>
	private float 	rotateHeliZ( float delatTime ) {

		float deltaGoal = Mathf.Abs(goalRotHeliZ-rotHeliZ);
		float  AccRotation = MAX_ACCROTATION_HELIZ * delatTime;
		float  newAccRotation  = deltaGoal * delatTime * 60/40;
		if (newAccRotation> AccRotation) newAccRotation = AccRotation;
	   
		if (rotHeliZ<goalRotHeliZ && rotHeliZ<MAX_ROTATION_Z) 
			rotHeliZ += newAccRotation;
		else
		if (rotHeliZ>goalRotHeliZ && rotHeliZ>-MAX_ROTATION_Z) 
			rotHeliZ -= newAccRotation;

		return rotHeliZ;
	}

	private float 	rotateHeliY( float delatTime ) {
		
		float deltaGoal 	= Mathf.Abs(goalRotHeliY-rotHeliY);
		float  AccRotation  = MAX_ACCROTATION_HELIY  * delatTime;
		float  newAccRotation  = deltaGoal * delatTime * 60/40;
		if (newAccRotation> AccRotation) newAccRotation = AccRotation;
	   
		if (rotHeliY<goalRotHeliY && rotHeliY<MAX_ROTATION_Y) 
			rotHeliY += newAccRotation;
		else
		if (rotHeliY>goalRotHeliY && rotHeliY>-MAX_ROTATION_Y) 
			rotHeliY -= newAccRotation;

		return rotHeliY;
	   }


	/// <summary>
	/// Steps a speed toward zero by the given amount without crossing it: 0.1 minus 0.116 returns
	/// 0, not -0.016.
	/// </summary>
	private float attenuation(float vitesse, float attenuation) {
		if (vitesse>0) {
			float res = vitesse-attenuation;
			if (res<=0) return 0;
			return res;
		} else {
			float res = vitesse+attenuation;
			if (res>=0) return 0;
			return res;	
		}
	}
	
	private float rotHeliZ 		  = 0;
	private float rotHeliY 		  = 0;
	
	private float goalRotHeliZ 	  = 0;
	private float goalRotHeliY 	  = 0;
		
	/// <summary>
	/// Channel 1 is yaw, 2 altitude, 3 forward and 4 strafe, and other codes are ignored. Forward
	/// and strafe share one acceleration.
	/// </summary>
	public void setForce(int xyz, float force) {
		
		if (xyz==2) {
			forceY = force * ACCELERATION_ALTITUDE;
		}
		if (xyz==1) forceX = force * ACCELERATION_ROTATION;
		if (xyz==3) forceZ = force * ACCELERATION_TRANSLATION;
		if (xyz==4) forceXZ = force * ACCELERATION_TRANSLATION;
	}

	public void setGoalRotZ(float tmproll) {
		// The roll goal is 25 × input, clamped to ±MAX_ROTATION_Z: AiMove's full forward input of
		// 0.7 gives 17.5, which is clamped to 14.
		goalRotHeliZ = tmproll * 25;
		if (goalRotHeliZ > MAX_ROTATION_Z) goalRotHeliZ  =  MAX_ROTATION_Z;
		else
		if (goalRotHeliZ < -MAX_ROTATION_Z) goalRotHeliZ = -MAX_ROTATION_Z;
	}
	
	public void setGoalRotY(float pitch) {
	 	if (makeDemiTour==0) {
	 		goalRotHeliY = pitch * 19;
	 	}
		if (goalRotHeliY > MAX_ROTATION_Y) goalRotHeliY  =  MAX_ROTATION_Y;
		else
		if (goalRotHeliY < -MAX_ROTATION_Y) goalRotHeliY = -MAX_ROTATION_Y;
	}
	
	private int  makeDemiTour 		= 0;
	private int  demiTourOnce 		= 0;
	private float demiTourCount 		= 0;
	private float lastposition		= 0;
	/// <summary>
	/// A new turn starts only when none is running. The argument's sign picks the direction, and
	/// its value also multiplies the swept angle and the handoff speed.
	/// </summary>
	public void fctMakeDemiTour(int i) {
		if (makeDemiTour == 0) {
			makeDemiTour = i;
			goalRotHeliY = 30 * makeDemiTour;
			demiTourCount = 0;
			demiTourOnce = 0;
		}
	}
	
}
