using UnityEngine;

/// <summary>
/// Blinks a renderer while the warning is on: 0.4 s in its first colour, then 0.9 s red. The
/// landing pad of the Pub mission blinks its own renderer and colour; the rings (CheckWarn,
/// AirCheckWarn3Star) set theirs to green, as UpsideCheckWarn.
/// </summary>
public class Clignote : MonoBehaviour
{
	protected Renderer thisRenderer;
	protected Color color1;
	Color color2 = new Color(255f / 255f, 0f, 0f);
	bool trigger = true;
	float wait1sec;
	/// <summary>
	/// Starts off; it only blinks after setWarning(true).
	/// </summary>
	public bool isFinnish = true;

	protected virtual void Start ()
	{
		thisRenderer = renderer;
		color1 = thisRenderer.material.color;
	}

	void Update ()
	{
		if (isFinnish) return;

		wait1sec += Time.deltaTime;
		if (trigger) {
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

	/// <summary>
	/// true starts the blinking; false stops it and restores the first colour.
	/// </summary>
	public void setWarning (bool warning)
	{
		isFinnish = !warning;
		trigger = true;
		wait1sec = 0f;
		if (!warning) {
			thisRenderer.material.color = color1;
		}
	}

	/// <summary>
	/// The rings' names for setWarning(false) and setWarning(true).
	/// </summary>
	public void stopClignote ()
	{
		setWarning(false);
	}

	public void startClignote ()
	{
		setWarning(true);
	}
}
