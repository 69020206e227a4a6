/*
 * Plays a slow-motion cutaway. Time.timeScale is lowered, input controls are hidden and
 * Config.Step is set to SlowMotion, which blocks PlayerMove input. A second camera eases onto
 * targetCam, holds for Sleep, then eases back to the main camera while the audio volume rises and
 * falls. FixedUpdate advances delta and the hold timer, and LateUpdate applies camera poses from
 * those values. EndSlowMotion restores normal time and play state before running the callback.
 */
using UnityEngine;
using System;

public class SlowMotion : MonoBehaviour {

	private Vector3 PositionFrom;
	private Vector3 RotationFrom;
	private Vector3 PositionTo;
	private Vector3 RotationTo;
	public  float Speed=0.026f;
	private float delta;
	private Vector3 currentPos;
	private Vector3 currentVue;
	private Transform mainCam;
	public  Transform slowCam;
	public  Transform targetCam;
	private int Step; //0 none, 1 beginn, 2 wait, 3 end
	public  float Sleep=3f;
	private float wait;
	private GameObject allControl;
	
	
	public AudioSource  myAudio;
	public float 		audioVolumeFrom;
	public float 		audioVolumeTo;
	public float 		audioVolumeMax;
	private Action myCallback;
	
	void Awake ()
	{
		mainCam = GameObject.Find ("Main Camera").transform;
		Step = 0;
		allControl = GameObject.Find ("AllControls");
		// This overrides any value set in the inspector, so the ease-out fades to a volume of 0.2.
		audioVolumeTo = 0.2f;
	}

	void LateUpdate ()
	{
		if(Step == 0) return;
		if(Step == 1){

			if(delta <= 0f){

				PositionTo = targetCam.position;
				RotationTo = targetCam.eulerAngles;
				Vector3 corectedRotationTo = Utils.normalizeAngle(RotationFrom,RotationTo,true);
			
				interpolationVectorPos(PositionFrom,PositionTo,delta);
				interpolationVectorVue(RotationFrom,corectedRotationTo,delta);
			
				slowCam.eulerAngles = currentVue;
				slowCam.position = currentPos;
			
				// The volume rises by Speed/2 (0.013) each rendered frame and is clamped to
				// [audioVolumeFrom, audioVolumeMax].
				float myVolume = myAudio.volume + Speed/2f;
				myAudio.volume = Mathf.Clamp(myVolume,audioVolumeFrom,audioVolumeMax);
				
			}else{
				
				// delta has passed 0 but FixedUpdate has not yet moved to Step 2, so the camera is
				// held exactly on the target.
				slowCam.eulerAngles = targetCam.eulerAngles;
				slowCam.position = targetCam.position;
				
			}
			
		}else if(Step == 2){

			slowCam.eulerAngles = targetCam.eulerAngles;
			slowCam.position = targetCam.position;

		}else if(Step == 3){

			if(delta <= 0f){
				
				PositionFrom = mainCam.position;
				RotationFrom = mainCam.eulerAngles;
				Vector3 corectedRotationFrom = Utils.normalizeAngle(RotationTo,RotationFrom,true);
				
				interpolationVectorPos(PositionTo,PositionFrom,delta);
				interpolationVectorVue(RotationTo,corectedRotationFrom,delta);
				
				slowCam.eulerAngles = currentVue;
				slowCam.position = currentPos;

				// The volume falls by Speed/3 each frame and does not drop below audioVolumeTo.
				float myVolume = myAudio.volume - Speed/3f;
				myAudio.volume = Mathf.Clamp(myVolume,audioVolumeTo,audioVolumeMax);
				
			}else{
				
				slowCam.eulerAngles = mainCam.eulerAngles;
				slowCam.position = mainCam.position;
				
				EndSlowMotion ();
			
			}
		}
	}

	void FixedUpdate ()
	{
		if(Step == 0) return;
		if(Step == 1){
			// With fixedDeltaTime scaled like timeScale, physics steps still come about every 0.02
			// real seconds, so the ease length in real time does not depend on slowMotionSpeed.
			if(delta <= 0f){
				delta += Speed;
			}else{
				Step = 2;
				wait = Sleep;
			}
		}else if(Step == 2){
			// The hold counts a fixed 0.015 per step, so a Sleep of 3 lasts about 200 physics
			// steps.
			if(wait >= 0f){wait-=0.015f;}
			if(wait < 0f ){
				Step = 3;
				delta= -Mathf.PI;
				// The ease-out starts from wherever the slow camera is now.
				PositionTo = slowCam.position;
				RotationTo = slowCam.eulerAngles;
			}
		}else if(Step == 3){
			if(delta <= 0f){
				delta += Speed;
			}
		}
	}

	public void StartSlowMotion (Action callback)
	{
		myCallback = callback;
		slowCam.position = mainCam.position;
		slowCam.eulerAngles = mainCam.eulerAngles;

		mainCam.camera.enabled = false;
		slowCam.camera.enabled = true;
		slowCam.camera.renderingPath = mainCam.camera.renderingPath;
		Step = 1;
		
		Config.Step = EnumStep.SlowMotion;
		Time.timeScale = Config.slowMotionSpeed;
		// Scaling fixedDeltaTime together with timeScale keeps physics stepping at the same
		// real-time rate.
		Time.fixedDeltaTime =  Config.slowMotionSpeed * 0.02f;
		allControl.SetActive(false);
		
		delta = -Mathf.PI;

		PositionFrom = slowCam.position;
		RotationFrom = slowCam.eulerAngles;
	}

	private void EndSlowMotion ()
	{
		mainCam.camera.enabled = true;
		slowCam.camera.enabled = false;

		Step = 0;
		// Play state and time settings are restored before the callback runs, so the callback sees
		// normal play.
		Config.Step = EnumStep.PlayStade;
		
		Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02f;
		allControl.SetActive(true);
		
		if(myCallback != null) myCallback();
	}

	private void interpolationVectorPos (Vector3 start, Vector3 end, float dt)
	{
		currentPos.x = start.x + (end.x-start.x) * (Mathf.Cos (delta) + 1)/2;
		currentPos.y = start.y + (end.y-start.y) * (Mathf.Cos (delta) + 1)/2;
		currentPos.z = start.z + (end.z-start.z) * (Mathf.Cos (delta) + 1)/2;
	}

	private void interpolationVectorVue (Vector3 start, Vector3 end, float dt)
	{
		currentVue.x = start.x + (end.x-start.x) * (Mathf.Cos (delta) + 1)/2;
		currentVue.y = start.y + (end.y-start.y) * (Mathf.Cos (delta) + 1)/2;
		currentVue.z = start.z + (end.z-start.z) * (Mathf.Cos (delta) + 1)/2;
	}
}
