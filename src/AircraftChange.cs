using UnityEngine;

/// <summary>
/// The aircraft shown on one menu page (Menu.myAircrafts, one per page).
/// </summary>
public class AircraftChange : MonoBehaviour
{
	/// <summary>
	/// Shows the page's aircraft. sens (-1, 0 or 1) is the side the page comes from; it does not
	/// change what is shown.
	/// </summary>
	public void ShowIt (int sens)
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the page's aircraft.
	/// </summary>
	public void HideIt (int sens)
	{
		gameObject.SetActive(false);
	}
}
