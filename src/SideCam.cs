/*
 * Moves a second camera from the main camera onto targetCam with a cosine ease, follows the
 * target, and eases back when EndSideCam is called. The main camera is then shown again and the
 * callback runs. Step 1 eases in, Step 2 follows and Step 3 eases out. Each physics step adds
 * Speed to delta, starting from -π until delta passes 0.
 */
using UnityEngine;
using System;

public class SideCam : MonoBehaviour {

	private Vector3 PositionFrom;
	private Vector3 RotationFrom;
	private Vector3 PositionTo;
	private Vector3 RotationTo;
	public float Speed=0.026f;
	private float delta;
	private Vector3 currentPos;
	private Vector3 currentVue;
	private Transform mainCam;
	public Transform slowCam;
	public Transform targetCam;
	private int Step; //0 none, 1 beginn, 2 follow, 3 end
	private Action myCallback;
	
	void Awake ()
	{
		mainCam = GameObject.Find ("Main Camera").transform;
		Step = 0;
	}
	
	void FixedUpdate ()
	{
		if(Step == 0) return;
		if(Step == 1){
			
			// With Speed at 0.026, the ease takes 121 physics steps, because -π + 121 × 0.026 is
			// just above 0.
			if(delta <= 0f){
				
				// The target is read again on every step, so the ease follows a moving targetCam.
				PositionTo = targetCam.position;
				RotationTo = targetCam.eulerAngles;
				Vector3 corectedRotationTo = Utils.normalizeAngle(RotationFrom,RotationTo,true);
				
				interpolationVectorPos(PositionFrom,PositionTo,delta);
				interpolationVectorVue(RotationFrom,corectedRotationTo,delta);
				
				slowCam.eulerAngles = currentVue;
				slowCam.position = currentPos;
				delta += Speed;
				
			}else{
				
				Step = 2;
				// Snaps exactly onto the target, since the last eased step stops just short of
				// weight 1.
				slowCam.eulerAngles = targetCam.eulerAngles;
				slowCam.position = targetCam.position;
				
			}
			
		}else if(Step == 2){
			
			slowCam.eulerAngles = targetCam.eulerAngles;
			slowCam.position = targetCam.position;
			
		}else if(Step == 3){
			
			if(delta <= 0f){
				
				// On the way back, the main camera's current pose is re-read each step, because it
				// may keep moving.
				PositionFrom = mainCam.position;
				RotationFrom = mainCam.eulerAngles;
				Vector3 corectedRotationFrom = Utils.normalizeAngle(RotationTo,RotationFrom,true);
				
				interpolationVectorPos(PositionTo,PositionFrom,delta);
				interpolationVectorVue(RotationTo,corectedRotationFrom,delta);
				
				slowCam.eulerAngles = currentVue;
				slowCam.position = currentPos;
				delta += Speed;
				
			}else{
				
				slowCam.eulerAngles = mainCam.eulerAngles;
				slowCam.position = mainCam.position;
				
				VeryEndSideCam ();
				
			}
		}
	}

	public void StartSideCam (Action callback)
	{
		myCallback = callback;
		slowCam.position = mainCam.position;
		slowCam.eulerAngles = mainCam.eulerAngles;
		
		// Only the slow camera renders until VeryEndSideCam switches the cameras back.
		mainCam.camera.enabled = false;
		slowCam.camera.enabled = true;
		slowCam.camera.renderingPath = mainCam.camera.renderingPath;
		Step = 1;
		delta = -Mathf.PI;
		
		PositionFrom = slowCam.position;
		RotationFrom = slowCam.eulerAngles;
	}
	
	private void VeryEndSideCam ()
	{
		mainCam.camera.enabled = true;
		slowCam.camera.enabled = false;

		Step = 0;
		if(myCallback != null) myCallback();
	}
	
	public void EndSideCam ()
	{
		Step = 3;
		// delta is reset to -π here, so the ease-out uses the same number of steps as the ease-in.
		delta =- Mathf.PI;
		
		PositionTo = slowCam.position;
		RotationTo = slowCam.eulerAngles;
	}

	private void interpolationVectorPos (Vector3 start, Vector3 end, float dt)
	{
		// The weight (cos(delta)+1)/2 goes from 0 at -π to 0.5 at -π/2 and to 1 at 0.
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
