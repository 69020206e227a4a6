using UnityEngine;

/// <summary>
/// The three-star ring paired with an UpsideCheckWarn: it blinks its renderer while its ring is
/// the active target.
/// </summary>
public class AirCheckWarn3Star : Clignote
{
	protected override void Start ()
	{
		thisRenderer = renderer;
		color1 = (new Color(0f, 167f / 255f, 8f / 255f));
	}
}
