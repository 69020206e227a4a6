using UnityEngine;

/// <summary>
/// Touch button: ENTREE on a touch that begins inside, TRANSITION while it is held, SORTIE on
/// release. up tells whether the touch began on the upper half of the button.
/// </summary>
public class GuiButton : MonoBehaviour {
	
	GUITexture myGui;
	Rect touchZone;	// Place on screen + height and width sensetive touch area
	
	public int status;
	public bool up;	// The touch began on the upper half of the button
	
	int lastFingerId = -1;
	
	// Use this for initialization
	public void StartMe () {
		
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
	}
	
	public void ResetButton() {
		lastFingerId = -1;
		
		status = Constantes.INACTIF;
	}
	
	// UpdateMe is called once per frame
	public void UpdateMe (Touch touch) {
		
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position))
		{
			status = Constantes.ENTREE;
			lastFingerId = touch.fingerId;
			
			// Screen y goes up, so the upper half is above the middle of the zone.
			up = touch.position.y >= touchZone.y + touchZone.height * 0.5f;
		}
		else
		{
			// Touches from other fingers leave the button as it is.
			if(lastFingerId != touch.fingerId) return;
			
			// Held while the finger moves or rests, even outside the button.
			if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				status = Constantes.TRANSITION;
			}
			else
			{
				status = Constantes.SORTIE;
			}
		}
	}
}
