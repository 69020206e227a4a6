using UnityEngine;

/// <summary>
/// Centre touch zone used to turn the view: follows one finger that began inside the zone and
/// gives its screen position in pixels (y up). GuiButton and GuiPadThrotle follow their finger the
/// same way.
/// </summary>
public class GuiPad : MonoBehaviour {
	
	public Vector2 position;	// Screen position of the followed finger
	public Rect touchZone;	// Place on screen + height and width sensetive touch area
	
	public int status;
	
	int lastFingerId = -1;
	
	// Use this for initialization
	public virtual void StartMe () {
		
		position = Vector2.zero;
		
		touchZone = ((GUITexture)GetComponent(typeof(GUITexture))).pixelInset;
	}
	
	public virtual void ResetPad() {
		lastFingerId = -1;
		
		status = Constantes.INACTIF;
		
		position = Vector2.zero;
	}
	
	// UpdateMe is called once per frame
	public virtual void UpdateMe (Touch touch) {
		
		if(Follow(touch)) position = touch.position;
	}
	
	/// <summary>
	/// Sets status from the followed finger's touch; false for another finger's touch, which leaves
	/// the control as it was.
	/// </summary>
	protected bool Follow (Touch touch) {
		
		// A new touch is taken only if it begins inside the zone; after that the same finger is
		// followed even when it leaves the zone.
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position))
		{
			status = Constantes.ENTREE;
			lastFingerId = touch.fingerId;
		}
		else
		{
			if(lastFingerId != touch.fingerId) return false;
			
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
		return true;
	}
}
