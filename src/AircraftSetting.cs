/*
 * Tunes scene objects to the selected AirplaneType once, in Awake. Each of the four types sets
 * OmbrePlane's scale and texture and the follow values on myCam. All types except PA47 also set
 * the local positions of TrailerL and TrailerR. After the per-type block, any
 * Config.currentMISSION force field that is not -1 overrides the matching camera value, so a
 * mission setting wins over the aircraft default. Running in Awake puts these values in place
 * before the Start methods of objects loaded with the scene run.
 */
using UnityEngine;

public class AircraftSetting : MonoBehaviour {
	public AircraftEnum AirplaneType;
	public Transform OmbrePlane;
	public Texture txtOmbrePA47;
	public Texture txtOmbreB777;
	public Texture txtOmbreCesna;
	public Texture txtOmbreCanadair;
    public CameraMove myCam;
	public Transform TrailerL;
	public Transform TrailerR;
	
	void Awake() {
		// PA47 sets no trailer positions, so for this type TrailerL and TrailerR keep the
		// positions they have in the scene.
		if (AirplaneType == AircraftEnum.PA47) {
			// Only the y scale stays 1; x and z grow with aircraft size, from 7 for PA47 through 9
			// for Cesna and Canadair to 12 for B777.
			OmbrePlane.localScale = new Vector3(7f, 1f, 7f);
			OmbrePlane.renderer.material.mainTexture = txtOmbrePA47;
            myCam.heightDamping = 0.15f;
            myCam.rotationDamping = 0.13f;
            myCam.DistanceDefault = 11f;
            myCam.AngleDefault = 19;
            myCam.minAngle = -19;

        }
		else if (AirplaneType == AircraftEnum.B777) {
			OmbrePlane.localScale = new Vector3(12f, 1f, 12f);
			OmbrePlane.renderer.material.mainTexture = txtOmbreB777;
            myCam.heightDamping = 0.1f;
            myCam.rotationDamping = 0.13f;
            myCam.DistanceDefault = 12f;
            myCam.AngleDefault = 19;
            myCam.minAngle = -19;
			TrailerL.localPosition = new Vector3(-5.4f, 0.32f, -1.9f);          
			// TrailerR mirrors TrailerL across the local x axis, so (-5.4, 0.32, -1.9) gives (5.4,
			// 0.32, -1.9). TrailerL must be set first because this line reads it.
			TrailerR.localPosition = new Vector3(-TrailerL.localPosition.x, TrailerL.localPosition.y, TrailerL.localPosition.z);
		}
        else if (AirplaneType == AircraftEnum.Cesna) {
			OmbrePlane.localScale = new Vector3(9f, 1f, 9f);
			OmbrePlane.renderer.material.mainTexture = txtOmbreCesna;
            myCam.heightDamping = 0.1f;
            myCam.rotationDamping = 0.13f;
            myCam.DistanceDefault = 10f;
            myCam.AngleDefault = 19;
            myCam.minAngle = -19;
			TrailerL.localPosition = new Vector3(-3.75f, 0.45f, -0.34f);          
			TrailerR.localPosition = new Vector3(-TrailerL.localPosition.x, TrailerL.localPosition.y, TrailerL.localPosition.z);
		}
        else if (AirplaneType == AircraftEnum.Canadair) {
			OmbrePlane.localScale = new Vector3(9f, 1f, 9f);
			OmbrePlane.renderer.material.mainTexture = txtOmbreCanadair;
            myCam.heightDamping = 0.1f;
            myCam.rotationDamping = 0.13f;
            myCam.DistanceDefault = 10f;
            myCam.AngleDefault = 19;
            myCam.minAngle = -19;
			TrailerL.localPosition = new Vector3(-4.1f, 0.4f, -0.34f);          
			TrailerR.localPosition = new Vector3(-TrailerL.localPosition.x, TrailerL.localPosition.y, TrailerL.localPosition.z);
		}
		// -1 marks "no override", so a mission cannot force any of these values to exactly -1. The
		// overrides still apply when AirplaneType matches none of the branches above.
		if (Config.currentMISSION.forceHeightDamping != -1) {
            myCam.heightDamping = Config.currentMISSION.forceHeightDamping;
		}
        if (Config.currentMISSION.forceRotationDamping != -1) {
            myCam.rotationDamping = Config.currentMISSION.forceRotationDamping;
		}
        if (Config.currentMISSION.forceMinAngle != -1) {
            myCam.minAngle = Config.currentMISSION.forceMinAngle;
		}
        if (Config.currentMISSION.forceAngleCam != -1) {
            myCam.AngleDefault = Config.currentMISSION.forceAngleCam;
        }
        if (Config.currentMISSION.forceDistanceCam != -1) {
            myCam.DistanceDefault = Config.currentMISSION.forceDistanceCam;
        }


    }
	
	/// <summary>
	/// The values are given explicitly. An AirplaneType serialized in the inspector is stored as
	/// its integer, so it keeps naming the same aircraft if the members are reordered.
	/// </summary>
	public enum AircraftEnum
    {
        PA47 = 0,
        B777 = 1,
        Cesna = 2,
        Canadair = 3,
    }
}
