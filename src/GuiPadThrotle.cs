using UnityEngine;

/// <summary>
/// Throttle lever: the touch height in the zone gives position.y, 0 at the bottom to 1 at the top.
/// The handle (child "MobilePad") slides up the zone with the command, at the bottom when idle.
/// </summary>
public class GuiPadThrotle : MonoBehaviour {
	
	GUITexture myGui;
	public Vector2 position;	// position.y is the throttle 0..1, x stays zero
	public Rect touchZone;	// Place on screen + height and width sensetive touch area
	
	public int status;
	
	GUITexture guiMobilePad;
	int lastFingerId = -1;
	
	float mobilePadHeight;
	// Distance the handle can travel, from the bottom of the zone to its top.
	float mobilePadCourse;
	
	Rect MobilePadRect;
	
	// Use this for initialization
	public void StartMe () {
		
		position = Vector2.zero;
		
		myGui = (GUITexture)GetComponent(typeof(GUITexture));
		touchZone = myGui.pixelInset;
		
		guiMobilePad = (GUITexture)transform.FindChild("MobilePad").GetComponent(typeof(GUITexture));
		
		// The handle is as wide as the zone and half as high as wide, e.g. a 118 x 260 zone gives a
		// 118 x 59 handle that travels 201 px.
		mobilePadHeight = touchZone.width / 2;
		mobilePadCourse = touchZone.height - mobilePadHeight;
		
		MobilePadRect = new Rect(touchZone.x, touchZone.y, touchZone.width, mobilePadHeight);
		
		guiMobilePad.pixelInset = MobilePadRect;
	}
	
	public void ResetPad() {
		lastFingerId = -1;
		
		status = Constantes.INACTIF;
		
		position = Vector2.zero;
		
		MobilePadUpdate(0f);
	}
	
	/// <summary>
	/// Puts the handle at the given command, 0 at the bottom to 1 at the top.
	/// </summary>
	public void ThrottleCmdSet(float cmd) {
		MobilePadUpdate(Mathf.Clamp01(cmd));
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
				// Released or cancelled: position keeps the last value until ResetPad runs.
				status = Constantes.SORTIE;
				return;
			}
		}
		
		// A touch at the bottom of the zone gives 0, at the top 1; beyond the edges the value is
		// clamped.
		position.y = Mathf.Clamp01((touch.position.y - touchZone.y) / touchZone.height);
		
		MobilePadUpdate(position.y);
	}
	
	void MobilePadUpdate(float cmd)
	{
		MobilePadRect.y = touchZone.y + cmd * mobilePadCourse;
		
		guiMobilePad.pixelInset = MobilePadRect;
	}
}
