using UnityEngine;

/// <summary>
/// Direction from one point to another in the XZ plane, relative to a heading.
/// </summary>
public class Param2Point {

	/// <summary>
	/// Angle in degrees, -180..180, from the heading to the target; positive is to the right.
	/// </summary>
	public float angleXZ;

	public void calculParam (Vector3 from, Vector3 to, float headingY) {
		float bearing = Mathf.Atan2(to.x - from.x, to.z - from.z) * Mathf.Rad2Deg;
		angleXZ = Utils.Angle180(bearing - headingY);
	}
}
