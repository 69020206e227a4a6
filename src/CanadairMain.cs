using UnityEngine;

/// <summary>
/// Fire mission: the action button opens and closes the water drop.
/// </summary>
public class CanadairMain : MonoBehaviour
{
	/// <summary>
	/// Optional water particles; they emit while the drop is open.
	/// </summary>
	public ParticleEmitter waterEmitter;
	private bool isDropping;

	void Awake ()
	{
		isDropping = false;
		if (waterEmitter != null) waterEmitter.emit = false;
	}

	/// <summary>
	/// Toggles the drop and returns its new state (true = dropping), which ManageGUI shows on the
	/// action button.
	/// </summary>
	public bool ActionBT ()
	{
		isDropping = !isDropping;
		if (waterEmitter != null) waterEmitter.emit = isDropping;
		return isDropping;
	}
}
