using UnityEngine;

/// <summary>
/// A ring of the TakeoffMain or PubMain chain: it blinks while it is the active target and tells
/// the mission above it in the hierarchy when the aircraft passes through.
/// </summary>
public class CheckWarn : Clignote
{
	public CheckWarn nextCheck;
	TakeoffMain myTakeoff;
	PubMain myPub;

	protected override void Start ()
	{
		thisRenderer = transform.Find("torus").renderer;
		color1 = (new Color(0f, 167f / 255f, 8f / 255f));

		// The mission script is the first TakeoffMain or PubMain up the parent chain.
		Transform t = transform.parent;
		while (t != null && myTakeoff == null && myPub == null) {
			myTakeoff = (TakeoffMain)t.GetComponent(typeof(TakeoffMain));
			myPub = (PubMain)t.GetComponent(typeof(PubMain));
			t = t.parent;
		}
	}

	void OnTriggerEnter (Collider check)
	{
		// Only the aircraft (layer 8) passing the active ring counts, which keeps the order
		// enforced.
		if (isFinnish || check.gameObject.layer != 8) return;

		if (myTakeoff != null) {
			myTakeoff.validCheckPoint();
		} else {
			myPub.validCheckPoint();
		}
	}
}
