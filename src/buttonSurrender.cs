/*
 * With isSurrenderQ set, a touch release calls buttonPress(2), sliding the menu from the lose
 * position, and hides the prompt; otherwise buttonPress(1) slides it from on to end.
 */
using UnityEngine;

public class buttonSurrender : MonoBehaviour {

	GameObject pauseButton;
	buttonPause BP;
	public bool isSurrenderQ;

	// Use this for initialization
	void Start () {
	
		pauseButton 				= GameObject.FindWithTag("pauseButton");
		BP 							= (buttonPause)pauseButton.GetComponent("buttonPause");
		
	}
	
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	public void OnTouchEnd() {
		
		if (isSurrenderQ) {
			
			//surrender quit
			BP.buttonPress(2);
			WordManager.instance.hideSurrender();
			
		} else {
	
			BP.buttonPress(1);
			
		}
	
	}
	
	void OnTouchDrag() {

	}
}
