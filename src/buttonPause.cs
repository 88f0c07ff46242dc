/*
 * Drives the sliding menu and the Panic pause: buttonPress, called from this button's touch
 * release and from other buttons, sets menuPos and resets lerpP, and Update then moves menuParent
 * and menuGui between fixed positions until lerpP reaches 1 and menuPos returns to 0. In Panic
 * scenes the time scale stays at 1.5 while a slide runs and drops to 0 only when a pausing slide
 * finishes, and the blockPause texture follows the menu.
 */
using UnityEngine;

public class buttonPause : MonoBehaviour {

	/// <summary>
	/// The lerp factor is lerpP times this speed and Vector3.Lerp clamps it at 1, so at 4 a slide
	/// arrives after 0.25 seconds of scaled time, though the state lasts until lerpP reaches 1.
	/// </summary>
	float lerpSpeed 					= 4;
	float lerpP;
	float lerpSpeed2 					= 2;
	
	/// <summary>
	/// 0 idle, 1 start to on, -1 on to start, 2 on to end, 3 lose to end, 4 start to tut; public so
	/// other scripts can set it.
	/// </summary>
	public int menuPos;
	
	Vector3 menuParentStartPos			= new Vector3(-10, -5.9f, 0);
	Vector3 menuGuiStartPos				= new Vector3(-1, -0, 0);
	Vector3 menuParentOnPos				= new Vector3(0, -5.9f, 0);
	Vector3 menuGuiOnPos				= new Vector3(0, -0, 0);
	
	Vector3 menuParentEndPos			= new Vector3(20, -5.9f, 0);
	Vector3 menuGuiEndPos				= new Vector3(2, -0, 0);

	Vector3 menuParentLosePos			= new Vector3(40, -5.9f, 0);
	Vector3 menuGuiLosePos				= new Vector3(4, -0, 0);

	Vector3 menuParentTutPos			= new Vector3(-20, -5.9f, 0);
	Vector3 menuGuiTutPos				= new Vector3(-2, -0, 0);

	GameObject menuParent;
	GameObject menuGui;
	GameObject blockPause;
	blockPause BP;
	bool isPanicMode;
	
	public bool isPauseButton;

	// Use this for initialization
	void Start () {
	
		menuParent 				= GameObject.FindWithTag("menuParent");
		menuGui 				= GameObject.FindWithTag("menuGui");
		blockPause 				= GameObject.FindWithTag("blockPause");
		BP 						= (blockPause)blockPause.GetComponent("blockPause");
		
		//scale button for iphone resolutions
		if (isPauseButton) {
			// For example 768 by 1024 (0.75) gets x 2.32 and 640 by 960 (0.667) gets 2.07, while
			// 640 by 1136 (0.563), under 1200 pixels high, ends at x 1.96, y 3.65.
			if ((float)Screen.width/(float)Screen.height >= 0.74f) {
				transform.localPosition		= new Vector3(2.32f, 3.36f, -15.5f);
			} else {
				transform.localPosition		= new Vector3(2.07f, 3.36f, -15.5f);
			}
			
			if ((float)Screen.width/(float)Screen.height <= 0.57f) {
				if (Screen.height >= 1200) {
					transform.localPosition		= new Vector3(1.86f, 3.65f, -15.5f);
				} else {
					transform.localPosition		= new Vector3(1.96f, 3.65f, -15.5f);
				}
		
			} else if ((float)Screen.width/(float)Screen.height <= 0.6f) {
				transform.localPosition			= new Vector3(1.95f, 3.48f, -15.5f);
			} 
		}
		
		
		//reset menu
		if (Application.loadedLevelName == "WordsClearLoad" || Application.loadedLevelName == "WordsPanicLoad" || Application.loadedLevelName == "WordsChillLoad") {
			// Load scenes open with the menu already in place, with no slide.
			WordManager.instance.showMenuGui();
			menuParent.transform.localPosition 	= menuParentOnPos;
			menuGui.transform.position		= menuGuiOnPos;
		} else {
			menuParent.transform.localPosition 	= menuParentStartPos;
			menuGui.transform.position		= menuGuiStartPos;
		}



		//pause turned off  in Panic mode
		if (Application.loadedLevelName == "WordsPanic") {
			isPanicMode			= true;
		} else if (Application.loadedLevelName == "WordsPanicLoad") {
			// Panic Load scenes start paused; Awake runs before Start, so this 0 overrides the 1.5
			// that blockPause.Awake set.
			isPanicMode			= true;
			BP.pauseOn();
			Time.timeScale 				= 0f;
		}

		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
		if (menuPos == 0) {		//no move
	
	
		
		} else if (menuPos == 1) {
			menuParent.transform.localPosition 	= Vector3.Lerp(menuParentStartPos, menuParentOnPos, lerpP*lerpSpeed);
			menuGui.transform.position		= Vector3.Lerp(menuGuiStartPos, menuGuiOnPos, lerpP*lerpSpeed);	
					
			
			// This uses scaled deltaTime, so at a time scale of 0 lerpP never grows; that is why
			// the time scale only drops to 0 after a slide.
			lerpP				= lerpP + Time.deltaTime;
			if (lerpP >= 1) {
				menuParent.transform.localPosition 	= menuParentOnPos;
				menuGui.transform.position		= menuGuiOnPos;
				menuPos				= 0;
				
				//pause game
			
				if (isPanicMode) {	

					Time.timeScale 				= 0f;
	
				}
			}

		} else if (menuPos == -1) {
			menuParent.transform.localPosition 	= Vector3.Lerp(menuParentOnPos, menuParentStartPos, lerpP*lerpSpeed);
			menuGui.transform.position		= Vector3.Lerp(menuGuiOnPos, menuGuiStartPos, lerpP*lerpSpeed);	
					

			lerpP				= lerpP + Time.deltaTime;
			if (lerpP >= 1) {
				menuParent.transform.localPosition 	= menuParentStartPos;
				menuGui.transform.position		= menuGuiStartPos;
				menuPos				= 0;			
				
				
			}

		} else if (menuPos == 2) {
			menuParent.transform.localPosition 	= Vector3.Lerp(menuParentOnPos, menuParentEndPos, lerpP*lerpSpeed2);
			menuGui.transform.position		= Vector3.Lerp(menuGuiOnPos, menuGuiEndPos, lerpP*lerpSpeed2);	
					
			
			lerpP				= lerpP + Time.deltaTime;
			if (lerpP >= 1) {
				menuParent.transform.localPosition 	= menuParentEndPos;
				menuGui.transform.position		= menuGuiEndPos;
				menuPos				= 0;	
				// The surrender, lose and tutorial slides end with the collider disabled; opening
				// and closing leave it on.
				collider.enabled		= false;
					
				//pause game
			
				if (isPanicMode) {	

					Time.timeScale 				= 0f;
	
				}
				
			}

		
		} else if (menuPos == 3) {
			// Always starts from menuParentLosePos (x 40), wherever the menu is, and leaves the
			// time scale alone.
			menuParent.transform.localPosition 	= Vector3.Lerp(menuParentLosePos, menuParentEndPos, lerpP*lerpSpeed2);
			menuGui.transform.position		= Vector3.Lerp(menuGuiLosePos, menuGuiEndPos, lerpP*lerpSpeed2);	
					
			
			lerpP				= lerpP + Time.deltaTime;
			if (lerpP >= 1) {
				menuParent.transform.localPosition 	= menuParentEndPos;
				menuGui.transform.position		= menuGuiEndPos;
				menuPos				= 0;	
				
				collider.enabled		= false;
				
			}

		} else if (menuPos == 4) {
			menuParent.transform.localPosition 	= Vector3.Lerp(menuParentStartPos, menuParentTutPos, lerpP*lerpSpeed);
			menuGui.transform.position		= Vector3.Lerp(menuGuiStartPos, menuGuiTutPos, lerpP*lerpSpeed);	
					

			lerpP				= lerpP + Time.deltaTime;
			if (lerpP >= 1) {
				menuParent.transform.localPosition 	= menuParentTutPos;
				menuGui.transform.position		= menuGuiTutPos;
				menuPos				= 0;	
				
				// turn off collider
				collider.enabled					= false;
				
				
			}

		
		}
		
		
		
		
	}
	
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	void OnTouchEnd() {

		buttonPress(0);
	
	}
	
	void OnTouchDrag() {

	}
	
	
	
	public void buttonPress(int menuType) {
		
		WordManager.instance.hideSurrender();
		
		// entry surrender 
		if (menuType == 1) {
			
			WordManager.instance.showMenuGui();
			lerpP				= 0;
			menuPos				= 2;		//surrender

			if (isPanicMode) {	
				Time.timeScale 				= 1.5f;			// restore this - it's panic for surrender
			}
		

		// surrended
		} else if (menuType == 2) {
			
			WordManager.instance.showMenuGui();
			lerpP				= 0;
			menuPos				= 3;		//lose


			
			if (isPanicMode) {	
				Time.timeScale 				= 1.5f;			// restore this - it's panic for surrender
			}
			
			
		// tutorial
		} else if (menuType == 3) {

			WordManager.instance.showTutGui();
			lerpP				= 0;
			menuPos				= 4;		//tutgui


			
			if (isPanicMode) {	
				Time.timeScale 				= 1.5f;			// restore this - it's panic for surrender
			}


			
		// open/close menu
		} else if (menuParent.transform.localPosition.x >= -1) {
			WordManager.instance.hideAllGui();
			
			lerpP				= 0;
			menuPos				= -1;
			
			// The time scale goes back to 1.5 before the slide so deltaTime advances again during
			// it.
			if (isPanicMode) {
				Time.timeScale 				= 1.5f;
				BP.pauseOff();
			}		
			
		} else {
			WordManager.instance.showMenuGui();
			
			lerpP				= 0;
			menuPos				= 1;
			
			if (isPanicMode) {
				BP.pauseOn();
			}
		}
			
			

	
	}		
		


			

}
