using UnityEngine;
using System.Collections;

public class buttonMusic : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		// dirty fix to order of init
		StartCoroutine("delayStart");
	}
	
	/// <summary>
	/// Waiting one frame lets the AudioManager, spawned by bootstrap, set its instance first.
	/// </summary>
	IEnumerator delayStart() {
		yield return null;
		
		// set music state
		if (AudioManager.instance.musicOn == 1) {
			AudioManager.instance.SetMusic(1);
		} else {
			AudioManager.instance.SetMusic(0);
		}
	}
	
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	/// <summary>
	/// Toggles between 1 and 0; any other stored value counts as off and turns music on.
	/// </summary>
	public void OnTouchEnd() {
		
		if (AudioManager.instance.musicOn == 1) {
			AudioManager.instance.SetMusic(0);
		} else {
			AudioManager.instance.SetMusic(1);
		}		
		
	}
	
	void OnTouchDrag() {

	}
}
