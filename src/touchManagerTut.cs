using UnityEngine;

public class touchManagerTut : MonoBehaviour {
	private GameObject mainCamera;
	private RaycastHit hit;	
	private GameObject firstGO; // Stored first touch gameobject
	private Ray ray;
	private RaycastHit hit2;
	private GameObject nextGO; // Stored next touch gameobject
	private Ray ray2;
	/// <summary>
	/// Raycasts hit only colliders on the layers whose bits are set here; tiles on any other layer
	/// never receive touch messages.
	/// </summary>
	private int layerMask = 0x3A04; // (14852)
	private bool isDragging = false; // Game's dragging state
	private float touchTime;
	private Vector3 touchPosition; 
	private float touchPosHoldx; // The previous frame position holder for iOS
	private float touchPosHoldy;
	private float deltaTouchMag;
	private Vector3 touchPosHoldVector3; // The previous frame position holder for OSX
	private float turnSens = 0.3f; // Tilt/turn movement sensitivity
	private GameObject cameraParent; // For camera rotation
	private Vector3 VPTouch; // Current touch/drag position
	private float deltaX; // Store the change in tap position
	private float deltaY; // Store the change in tap position
	private float turnY; // The turn rotation strength
	private float turnX; // The tilt rotation strength
	private float maxX = 30f; // Max tilt angle	
	private float minX = -7f; // Min tilt angle
	private float newY; // Final camera parent rotation y value
	private float newX; // Final camera parent rotation x value
	private Vector2 mousePosHold;
	private Vector2 mousePosCurr;
	private Vector3 touchStartPos;
	private float touchDistance;
	
	// Use this for initialization
	void Start () {
		mainCamera = gameObject;
		cameraParent = GameObject.FindGameObjectWithTag("cameraParent");
		// Screens 1200 pixels tall or more need a longer drag before a touch counts as a drag, so
		// a tap on a dense display is not misread as camera movement.
		if(Screen.height >= 1200){
			touchDistance = 4;
		} else {
			touchDistance = 2;
		}
	}
	
	// Runs every frame
	void Update() {
	    //for iOS use Input.GetTouch(0).position
		// for OSX or Windows use Input.mousePosition

		if(Input.touchCount > 0) {	
			if(Input.GetTouch(0).phase == TouchPhase.Began) { // Finger has just touched screen
				touchStartPos = Input.GetTouch(0).position;
				VPTouch = touchStartPos;
				ray = mainCamera.camera.ScreenPointToRay(Input.GetTouch(0).position); // Store finger tap position 
				// The 100 unit cast range keeps far-off colliders from being selected.
				if(Physics.Raycast(ray, out hit, 100, layerMask)) { // If finger successfully tapped on a block gameobject ...
					firstGO = hit.collider.gameObject; // assign this gameobject to firstGO
					firstGO.SendMessage ("OnTouchStart"); // and send message '.ontouchstart' 
					// The hold values start at the touch-down point so the first Moved frame turns
					// the camera by only the distance moved since touch-down.
					touchPosHoldVector3 = Input.GetTouch(0).position;
					touchPosHoldx = touchPosHoldVector3.x;
					touchPosHoldy = touchPosHoldVector3.y;
				}
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Ended) { // Finger has just lifted off the screen
				if(firstGO != null) {
					if(!isDragging) { // If there was no finger drag movement between touch down and touch up ...
						firstGO.SendMessage ("OnTouchEnd"); // a block is now selected!, send it a message
					} else {
						isDragging = false;
						// Releasing after a drag spins the arcball on, using the last turn
						// strength; for example turnY 1.5 gives a torque of -15 on Y.
						cameraParent.rigidbody.AddTorque(0, -turnY*10, 0);
					}
				}
				// Cleared on every release so a later Moved or held-button frame turns nothing
				// until a new tap hits a block.
				firstGO = null; // Waiting for any arbitrary finger tap position ...
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Moved) { // Finger is being dragged across the screen ...
				if(firstGO != null) { // If the earlier tap successfully connected to a block gameobject ...				
					// VPTouch still holds last frame's position here (the touch-down point on the
					// first Moved frame), because it is updated only after this check, so the drag
					// test lags one frame behind the finger.
					if(Vector3.Distance(touchStartPos, VPTouch) > touchDistance) { // Determine if there is drag movement between touch down and up
						isDragging = true;
						if(Application.loadedLevelName == "WordsTitle") {
							firstGO.SendMessage("OnTouchDrag");
						}
					}
					VPTouch = Input.GetTouch(0).position; // Store new touch/drag position
					// Deltas are old minus new, so dragging right or up gives negative values.
					deltaX = touchPosHoldx - VPTouch.x; // Find difference between new and existing touch position x
					deltaY = touchPosHoldy - VPTouch.y; // Find difference between new and existing touch position y
					turnCamera(deltaX, deltaY); // Rotate the camera
					touchPosHoldx = VPTouch.x; // Update store for next frame iteration
					touchPosHoldy = VPTouch.y;
				}
			}
		} else {
			if(Input.GetMouseButtonDown(0)) {
				// The mouse drag test compares against the previous frame, unlike touch, which
				// compares against the touch-down point, so only fast mouse moves count as a drag.
				mousePosHold = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);	/* Assign a ray to the tapped position (for Editor) */
				if(Physics.Raycast(ray, out hit, 100.0f, layerMask)) { 										/* Assign raycast to work out what it touched */
					firstGO = hit.collider.gameObject;														/* Assign result to variable */
					firstGO.SendMessage ("OnTouchStart");
					touchPosHoldVector3 = Input.mousePosition;
					touchPosHoldx = touchPosHoldVector3.x;
					touchPosHoldy = touchPosHoldVector3.y;
				}
			}
			if(Input.GetMouseButtonUp(0)) {
				if(firstGO != null) {
					if(!isDragging) {
						firstGO.SendMessage ("OnTouchEnd");
					} else {
						isDragging = false;
						cameraParent.rigidbody.AddTorque(0, -turnY*10, 0);
					}
				}
				firstGO = null;
			}
			if(Input.GetMouseButton(0)) {
				if(firstGO != null) {
					mousePosCurr = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
					if(Vector3.Distance(mousePosHold,mousePosCurr) > touchDistance) {
						isDragging = true;
						if(Application.loadedLevelName == "WordsTitle") {
							firstGO.SendMessage("OnTouchDrag");
						}
					}
					mousePosHold = mousePosCurr;
					VPTouch = Input.mousePosition; 													
					deltaX = touchPosHoldx - VPTouch.x;												
					deltaY = touchPosHoldy - VPTouch.y;												
					turnCamera(deltaX, deltaY);														
					touchPosHoldx = VPTouch.x;														
					touchPosHoldy = VPTouch.y;														
				}
			}
		}
	} // End of update()
	
	
	// Enable camera rotation via arcball rotation
	void turnCamera(float turnAmt, float tiltAmt) {
		
		// Turning is ignored whenever the tutorial has camera movement switched off.
		if(TutorialManager.camMove == true) {
			turnY = turnAmt*turnSens; // calc values to rotate the arcball
			newY = cameraParent.transform.eulerAngles.y - turnY; // http://unity3d.com/support/documentation/ScriptReference/Transform-eulerAngles.html
	
			turnX  = tiltAmt*turnSens; // calc values to rotate the arcball
			// Clamps the per-frame tilt step, not the final angle; the final angle is limited
			// below.
			if(turnX > maxX) {
				turnX = maxX; // make sure we don't go over the tilt limit
			}
			if(turnX < minX) {
				turnX = minX; // make sure we don't go under the tilt limit
			}
			newX = cameraParent.transform.eulerAngles.x + turnX; // http://unity3d.com/support/documentation/ScriptReference/Transform-eulerAngles.html
	
			// Euler x wraps to 0..360, so a tilt below zero reads as e.g. 355; values above 180
			// are treated as negative and held at 353 (360 - 7), values below 180 are held at 30.
			if(newX > maxX && newX < 180) {
				newX = maxX; // odd Mathf.clamp() fix
			} else if(newX < (360+minX) && newX > 180) {
				newX = (360+minX); // odd Mathf.clamp() fix
			}
			// Z is forced to 0 so the camera never rolls.
			cameraParent.transform.eulerAngles = new Vector3(newX, newY, 0); // Rotates the arcball
		}
	} // End of turnCamera();	
}
