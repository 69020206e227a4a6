using UnityEngine;

/// <summary>
/// Centre touch zone used to turn the view: follows one finger that began inside the zone and
/// gives its screen position in pixels (y up).
/// </summary>
public class GuiPad : MonoBehaviour {
	
	GUITexture myGui;
	public Vector2 position;	// Screen position of the followed finger
	public Rect touchZone;	// Place on screen + height and width sensetive touch area
	
	public int status;
	
	int lastFingerId = -1;
	
	// Use this for initialization
	public void StartMe () {
		
		position = Vector2.zero;
		
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
	}
	
	public void ResetPad() {
		lastFingerId = -1;
		
		status = Constantes.INACTIF;
		
		position = Vector2.zero;
	}
	
	// UpdateMe is called once per frame
	public void UpdateMe (Touch touch) {
		
		// A new touch is taken only if it begins inside the zone; after that the same finger is
		// followed even when it leaves the zone.
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position))
		{
			status = Constantes.ENTREE;
			lastFingerId = touch.fingerId;
		}
		else
		{
			// Touches from other fingers return here, so position and status stay as they were.
			if(lastFingerId != touch.fingerId) return;
			
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				status = Constantes.TRANSITION;
			}
			else
			{
				// Ended or cancelled: position keeps the last value until ResetPad runs.
				status = Constantes.SORTIE;
			}
		}
		
		position = touch.position;
	}
}
