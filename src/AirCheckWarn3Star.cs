using UnityEngine;

/// <summary>
/// The three-star ring paired with an UpsideCheckWarn: it blinks its renderer while its ring is
/// the active target.
/// </summary>
public class AirCheckWarn3Star : MonoBehaviour
{
	bool trigger;
	float wait1sec;
	Color color1;
	Color color2;
	/// <summary>
	/// Starts inactive; it only blinks after startClignote.
	/// </summary>
	public bool isFinnish = true;

	void Start ()
	{
		trigger = true;
		wait1sec = 0f;
		color1 = (new Color(0f, 167f / 255f, 8f / 255f));
		color2 = (new Color(255f / 255f, 0f, 0f));
	}

	void Update ()
	{
		if (isFinnish) return;

		wait1sec += Time.deltaTime;
		if (trigger) {
			// Stays green for 0.4 s, then red for 0.9 s, as UpsideCheckWarn.
			if (wait1sec >= 0.4f) {
				renderer.material.color = color2;
				trigger = false;
				wait1sec = 0f;
			}
		}
		else {
			if (wait1sec >= 0.9f) {
				renderer.material.color = color1;
				trigger = true;
				wait1sec = 0f;
			}
		}
	}

	public void stopClignote ()
	{
		isFinnish = true;
		renderer.material.color = color1;
	}

	public void startClignote ()
	{
		isFinnish = false;
	}
}
