/*
 * Resume button: a touch release calls the pause button's buttonPress(0), the same menu toggle a
 * tap on the pause button itself makes.
 */
using UnityEngine;

public class buttonResume : MonoBehaviour {

	GameObject pauseButton;
	buttonPause BP;
	
	// Use this for initialization
	void Start () {
	
		pauseButton 				= GameObject.FindWithTag("pauseButton");
		BP 							= (buttonPause)pauseButton.GetComponent("buttonPause");
		
	}
	
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	public void OnTouchEnd() {
	
		BP.buttonPress(0);
	
	}
	
	void OnTouchDrag() {

	}
}
