/*
 * Turns touch or mouse input into messages and camera rotation. A press raycasts from this
 * object's camera against layers 2, 9, 11, 12 and 13 and sends OnTouchStart to the object hit. A
 * release sends OnTouchEnd, unless the press became a drag; then it adds torque to cameraParent's
 * rigidbody instead. While held, each frame's movement turns cameraParent through turnCamera.
 * Touch is read whenever a touch exists, otherwise the mouse.
 */
using UnityEngine;

public class touchManager : MonoBehaviour {
	
	float turnSens = 0.3f;
	GameObject mainCamera;
	float maxX = 30;
	float minX = -7;

	RaycastHit hit;
	GameObject firstGO;
	Ray ray;
	RaycastHit hit2;
	GameObject nextGO;
	Ray ray2;
	bool isDragging;
	float touchTime;
	Vector3 touchPosition;
	float touchPosHoldx;
	float touchPosHoldy;
	float deltaTouchMag;
	Vector3 touchPosHoldVector3;
	GameObject cameraParent;

	Vector3 VPTouch;
	float deltaX;
	float deltaY;
	
	float turnY;

	float turnX;
	float newY;
	float newX;

	int layerMask = (1 << 2) + (1 << 9) + (1 << 11) + (1 << 12) + (1 << 13);

	Vector2 mousePosHold;
	Vector2 mousePosCurr;
	Vector3 touchStartPos;
	float touchDistance;

	void Start () {
		mainCamera = gameObject;
		cameraParent = GameObject.FindGameObjectWithTag("cameraParent");
		// Screens at least 1200 pixels tall need 4 pixels of movement, not 2, before a press
		// counts as a drag.
		if(Screen.height >= 1200){
			touchDistance = 4f;
		}
		else{	
			touchDistance = 2f;
		}

	}
	
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){
				touchStartPos = Input.GetTouch(0).position;
				VPTouch = touchStartPos;
				ray = mainCamera.camera.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast (ray, out hit, 100, layerMask)) {
					firstGO = hit.collider.gameObject;
					firstGO.SendMessage("OnTouchStart");
					touchPosHoldVector3 = Input.GetTouch(0).position;
					touchPosHoldx = touchPosHoldVector3.x;
					touchPosHoldy = touchPosHoldVector3.y;

				}
			}
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				if(firstGO != null){
					if(isDragging == false){
						firstGO.SendMessage("OnTouchEnd");
					}
					else{
						isDragging = false;
						// The spin uses the last frame's turnY: a final 20-pixel delta gives turnY
						// 6 and a torque of -60 about y.
						cameraParent.rigidbody.AddTorque(0, -turnY*10, 0);
					}
				}


				firstGO = null;
			}
			if((Input.GetTouch(0).phase == TouchPhase.Moved) && firstGO != null){
				// VPTouch is still the previous frame's point here (the touch-down point on the
				// first Moved frame), so the distance uses a one-frame-old position.
				if(Vector3.Distance(touchStartPos, VPTouch) > touchDistance){
					isDragging = true;
					// OnTouchDrag is sent only in the WordsTitle scene; elsewhere a drag just
					// stops OnTouchEnd from being sent.
					if(Application.loadedLevelName == "WordsTitle"){
						firstGO.SendMessage("OnTouchDrag");
					}
				}
								
				VPTouch = Input.GetTouch(0).position;
				deltaX =  touchPosHoldx - VPTouch.x;
				deltaY =  touchPosHoldy - VPTouch.y;
				
				turnCamera(deltaX, deltaY);
				touchPosHoldx = VPTouch.x;
				touchPosHoldy = VPTouch.y;

			}	
	}
	else{
			if(Input.GetMouseButtonDown(0)){
				mousePosHold = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				ray = mainCamera.camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast (ray, out hit, 100, layerMask)) {
					firstGO = hit.collider.gameObject;
					firstGO.SendMessage("OnTouchStart");
					touchPosHoldVector3 = Input.mousePosition;
					touchPosHoldx = touchPosHoldVector3.x;
					touchPosHoldy = touchPosHoldVector3.y;
					
				}
			}
			if(Input.GetMouseButtonUp(0)){
				if(firstGO != null){
					if(isDragging == false){
						firstGO.SendMessage("OnTouchEnd");
					}
					else{
						isDragging = false;
						cameraParent.rigidbody.AddTorque(0, -turnY*10, 0);
					}
				}
				
				
				firstGO = null;
			}
			if(Input.GetMouseButton(0) && firstGO != null){
				mousePosCurr = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				// mousePosHold is updated every frame, so the mouse must move more than
				// touchDistance within one frame to count as a drag. The touch path instead
				// measures from the touch-down point.
				if(Vector3.Distance(mousePosHold, mousePosCurr) > touchDistance){
					isDragging = true;
					if(Application.loadedLevelName == "WordsTitle"){
						firstGO.SendMessage("OnTouchDrag");
					}
				}
				mousePosHold = mousePosCurr;

				VPTouch = Input.mousePosition;
				deltaX =  touchPosHoldx - VPTouch.x;
				deltaY =  touchPosHoldy - VPTouch.y;
				
				turnCamera(deltaX, deltaY);
				touchPosHoldx = VPTouch.x;
				touchPosHoldy = VPTouch.y;

			}
		}
	}
	void turnCamera(float turnAmt, float tiltAmt){

		// Yaw: 10 pixels of horizontal delta times turnSens 0.3 gives 3 degrees. A positive deltaX
		// (moving left) lowers y.
		turnY = turnAmt * turnSens;
		newY = cameraParent.transform.eulerAngles.y - turnY;
		turnX = tiltAmt * turnSens;
		// The per-frame tilt is clamped to between -7 and 30 degrees.
		if(turnX > maxX){
			turnX = maxX;
		}
		if(turnX < minX){
			turnX = minX;
		}
		newX = cameraParent.transform.eulerAngles.x + turnX;
		// eulerAngles reports 0 to 360, so a pitch between 30 and 180 is capped at 30, and one
		// between 180 and 353 is raised to 353 (-7). For example, 28 + 5 = 33 becomes 30.
		if(newX > maxX && newX < 180){
			newX = maxX;
		}
		else if(newX < (360 + minX) && newX > 180){
			newX = 360 + minX;
		}
		cameraParent.transform.eulerAngles = new Vector3( newX, newY, 0);

	}
	
	
}
