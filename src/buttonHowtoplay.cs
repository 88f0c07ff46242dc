/*
 * Plays the button sound on touch start; release and drag do nothing.
 */
using UnityEngine;

public class buttonHowtoplay : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	public void OnTouchEnd() {




	}
	
	void OnTouchDrag() {

	}
}
