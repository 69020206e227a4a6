using UnityEngine;

/// <summary>
/// Throttle lever: the touch height in the zone gives position.y, 0 at the bottom to 1 at the top.
/// The handle (child "MobilePad") slides up the zone with the command, at the bottom when idle.
/// </summary>
public class GuiPadThrotle : GuiPad {
	
	GUITexture guiMobilePad;
	
	float mobilePadHeight;
	// Distance the handle can travel, from the bottom of the zone to its top.
	float mobilePadCourse;
	
	Rect MobilePadRect;
	
	// Use this for initialization
	public override void StartMe () {
		
		base.StartMe();
		
		guiMobilePad = (GUITexture)transform.FindChild("MobilePad").GetComponent(typeof(GUITexture));
		
		// The handle is as wide as the zone and half as high as wide, e.g. a 118 x 260 zone gives a
		// 118 x 59 handle that travels 201 px.
		mobilePadHeight = touchZone.width / 2;
		mobilePadCourse = touchZone.height - mobilePadHeight;
		
		MobilePadRect = new Rect(touchZone.x, touchZone.y, touchZone.width, mobilePadHeight);
		
		guiMobilePad.pixelInset = MobilePadRect;
	}
	
	public override void ResetPad() {
		base.ResetPad();
		
		MobilePadUpdate(0f);
	}
	
	/// <summary>
	/// Puts the handle at the given command, 0 at the bottom to 1 at the top.
	/// </summary>
	public void ThrottleCmdSet(float cmd) {
		MobilePadUpdate(Mathf.Clamp01(cmd));
	}
	
	// UpdateMe is called once per frame
	public override void UpdateMe (Touch touch) {
		
		// Released or cancelled: position keeps the last value until ResetPad runs.
		if(!Follow(touch) || status == Constantes.SORTIE) return;
		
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
