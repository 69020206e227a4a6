/*
 * Turns one finger on a screen rectangle into a two-axis stick value and moves a small pad graphic
 * to follow that finger. StartMe reads the rectangle from this object's GUITexture and builds the
 * pad geometry. It must run first: isActive starts false, so UpdateMe returns until then. The
 * caller passes every touch to UpdateMe each frame. The pad claims the finger that begins inside
 * the zone, follows only that fingerId, and exposes status plus a position from -1 to 1 on each
 * axis. ResetPad and setActive(false) release the claim.
 */
using UnityEngine;

public class GuiPadXY : MonoBehaviour {
	
	GUITexture myGui;
	Vector2 guiCenter;
	public Vector2 position;	// Position of touch controll /cental value equal zero
	Vector2 targetPosition;	// new position
	public Rect touchZone;	// Place on screen + height and width sensetive touch area

	
	public int status;
	
	bool isActive;
	
  GUITexture guiMobilePad;
  GUITexture guiMobileTige;
	/// <summary>
	/// A value of -1 means no finger is tracked. A touch with any other fingerId is ignored unless
	/// it begins inside the zone.
	/// </summary>
	int lastFingerId = -1;	
	
	float mobilePadWidth;
	float mobilePadWidthDIV2;
	
	float mobilePadYcenter;
	float mobilePadXcenter;
	
	Rect MobilePadRect;
	
	float touchZoneHDiv2;
	float touchZoneWDiv2;
	
	Vector2 cercleMobilePad;
	float cercleMobilePadRayon;
	
	AircraftPhysics myAircraft;
		
	
	// Use this for initialization
	public void StartMe () {
		
		myAircraft = (AircraftPhysics) GameObject.Find("Aircraft").GetComponent(typeof(AircraftPhysics));
		
		isActive = true;
		
		//Init position
		position = Vector2.zero;
    targetPosition = Vector2.zero;

    myGui = (GUITexture)GetComponent(typeof(GUITexture));
    touchZone = myGui.pixelInset;
	
		touchZoneWDiv2 = touchZone.width*0.5f;
		touchZoneHDiv2 = touchZone.height*0.5f;
		
    guiCenter = new Vector2(touchZone.x + touchZoneWDiv2, touchZone.y + touchZoneHDiv2);
    
		guiMobilePad = (GUITexture)transform.FindChild("MobilePad").GetComponent(typeof(GUITexture));
		
		cercleMobilePad = new Vector2();
     
		// The pad graphic is a square a third of the zone width. Its centre may travel up to half
		// the zone height from the zone centre.
		mobilePadWidth = myGui.pixelInset.width/3;
		mobilePadWidthDIV2 = mobilePadWidth/2;
		
		cercleMobilePadRayon = touchZoneHDiv2;
    
		mobilePadYcenter = guiCenter.y - mobilePadWidthDIV2;
		mobilePadXcenter = guiCenter.x - mobilePadWidthDIV2;
		
		MobilePadRect = new Rect(mobilePadXcenter, mobilePadYcenter, mobilePadWidth, mobilePadWidth);
		
		guiMobilePad.pixelInset = MobilePadRect;
		

  }
  
	public void ResetPad() {
		lastFingerId = -1;
		
		status = Constantes.INACTIF;
		
    position = Vector2.zero;
		targetPosition = Vector2.zero;
		
  }

	// UpdateMe is called once per frame
	public void UpdateMe (Touch touch) {
		
		if(!isActive)	{	return;	}
		
		if(touch.phase == TouchPhase.Began && touchZone.Contains(touch.position))
		{
			status = Constantes.ENTREE;
   		lastFingerId = touch.fingerId;
			MobilePadUpdate(touch.position.y, touch.position.x);
		}
		else
		{
			if(lastFingerId == touch.fingerId)
			{				
				// Boucler update de position tant que press
				if(touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary ) 
				{
					status = Constantes.TRANSITION;
					
					MobilePadUpdate(touch.position.y, touch.position.x);
				}
				else
				{
          // Cancel touch
					status = Constantes.SORTIE;
          
					// On release the graphic snaps back to the centre, but position keeps the
					// release point until ResetPad is called.
					MobilePadRect.y = mobilePadYcenter ;
					MobilePadRect.x = mobilePadXcenter;
					
					guiMobilePad.pixelInset = MobilePadRect;
				}
			}
			else return;
		}

		// Example: a zone at (0,0) of size 200x100 has its centre at (100,50). A touch at
		// (150,100) gives x 0.5 and y 1, and a touch at (400,100) clamps x to 1.
		targetPosition.x = Mathf.Clamp((touch.position.x - guiCenter.x) / touchZoneWDiv2, -1f, 1f);
		targetPosition.y = Mathf.Clamp((touch.position.y - guiCenter.y) / touchZoneHDiv2, -1f, 1f);

    position.x = targetPosition.x;
    position.y = targetPosition.y;
  }
  
	public void setActive(bool b)
	{
	  isActive = b;
		
    if (!b) ResetPad();
	}
		
	void MobilePadUpdate(float posY, float posX)
	{
	  // When flying is disabled the graphic moves only horizontally, but position.y in UpdateMe
	  // still follows the finger.
	  if (myAircraft.DisableFly) posY = guiCenter.y;
	
    cercleMobilePad.x = posX - guiCenter.x;
    cercleMobilePad.y = posY - guiCenter.y;
		
		// Si on est trop eloiné on replace le pad sur le cercle
    if ((cercleMobilePad.sqrMagnitude) > (cercleMobilePadRayon * cercleMobilePadRayon))
	  {
      cercleMobilePad = cercleMobilePad.normalized* cercleMobilePadRayon;
			
			MobilePadRect.x = mobilePadXcenter + cercleMobilePad.x;
			MobilePadRect.y = mobilePadYcenter + cercleMobilePad.y;
    }
    else
		{
			// Touch dans les rayone dit mobile pad
			MobilePadRect.y = posY - mobilePadWidthDIV2;
			MobilePadRect.x = posX - mobilePadWidthDIV2;
		}
		
		
		guiMobilePad.pixelInset = MobilePadRect;	
	}
	
  



}
