using UnityEngine;

/// <summary>
/// A ring of the TakeoffMain or PubMain chain: it blinks while it is the active target and tells
/// the mission above it in the hierarchy when the aircraft passes through.
/// </summary>
public class CheckWarn : MonoBehaviour
{
	Renderer thisRenderer;
	bool trigger;
	float wait1sec;
	Color color1;
	Color color2;
	/// <summary>
	/// Starts inactive; it only blinks and responds to triggers after startClignote.
	/// </summary>
	public bool isFinnish = true;
	public CheckWarn nextCheck;
	TakeoffMain myTakeoff;
	PubMain myPub;

	void Start ()
	{
		trigger = true;
		wait1sec = 0f;
		thisRenderer = transform.Find("torus").renderer;
		color1 = (new Color(0f, 167f / 255f, 8f / 255f));
		color2 = (new Color(255f / 255f, 0f, 0f));

		// The mission script is the first TakeoffMain or PubMain up the parent chain.
		Transform t = transform.parent;
		while (t != null && myTakeoff == null && myPub == null) {
			myTakeoff = (TakeoffMain)t.GetComponent(typeof(TakeoffMain));
			myPub = (PubMain)t.GetComponent(typeof(PubMain));
			t = t.parent;
		}
	}

	void Update ()
	{
		if (isFinnish) return;

		wait1sec += Time.deltaTime;
		if (trigger) {
			// Stays green for 0.4 s, then red for 0.9 s.
			if (wait1sec >= 0.4f) {
				thisRenderer.material.color = color2;
				trigger = false;
				wait1sec = 0f;
			}
		}
		else {
			if (wait1sec >= 0.9f) {
				thisRenderer.material.color = color1;
				trigger = true;
				wait1sec = 0f;
			}
		}
	}

	public void stopClignote ()
	{
		isFinnish = true;
		thisRenderer.material.color = color1;
	}

	public void startClignote ()
	{
		isFinnish = false;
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
