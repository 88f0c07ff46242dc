/*
 * Toggles sound through AudioManager on touch release, and one frame after Start reapplies the
 * stored soundOn value with SetSound.
 */
using UnityEngine;
using System.Collections;

public class buttonSound : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// dirty fix to order of init
		StartCoroutine("delayStart");	
	}
	
	IEnumerator delayStart() {
		// yield return null resumes on the next frame, after the Start calls of the scene's other
		// objects have run.
		yield return null;
		
		if (AudioManager.instance.soundOn == 1) {
			AudioManager.instance.SetSound(1);
		} else {
			AudioManager.instance.SetSound(0);
		}
	}
	
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	public void OnTouchEnd() {
		
		if (AudioManager.instance.soundOn == 1) {
			AudioManager.instance.SetSound(0);
		} else {
			AudioManager.instance.SetSound(1);
		}
		

		
	}
	
	void OnTouchDrag() {

	}
}
