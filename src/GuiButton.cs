using UnityEngine;

/// <summary>
/// Touch button: ENTREE on a touch that begins inside, TRANSITION while it is held, SORTIE on
/// release. up tells whether the touch began on the upper half of the button.
/// </summary>
public class GuiButton : GuiPad {
	
	public bool up;	// The touch began on the upper half of the button
	
	public void ResetButton() {
		ResetPad();
	}
	
	// UpdateMe is called once per frame
	public override void UpdateMe (Touch touch) {
		
		// Screen y goes up, so the upper half is above the middle of the zone.
		if(Follow(touch) && status == Constantes.ENTREE) up = touch.position.y >= touchZone.y + touchZone.height * 0.5f;
	}
}
