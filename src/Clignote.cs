using UnityEngine;

/// <summary>
/// Blinks the object's renderer between its own colour and red while the warning is on (the
/// landing pad of the Pub mission).
/// </summary>
public class Clignote : MonoBehaviour
{
	bool isWarning;
	bool trigger;
	float wait1sec;
	Color color1;
	Color color2;

	void Start ()
	{
		trigger = true;
		wait1sec = 0f;
		color1 = renderer.material.color;
		color2 = (new Color(255f / 255f, 0f, 0f));
	}

	void Update ()
	{
		if (!isWarning) return;

		wait1sec += Time.deltaTime;
		if (trigger) {
			// Same timing as the rings: 0.4 s in its own colour, then 0.9 s red.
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

	/// <summary>
	/// true starts the blinking; false stops it and restores the first colour.
	/// </summary>
	public void setWarning (bool warning)
	{
		isWarning = warning;
		trigger = true;
		wait1sec = 0f;
		if (!warning) {
			renderer.material.color = color1;
		}
	}
}
