using UnityEngine;

/// <summary>
/// Takes touches and does nothing, so a tap here is swallowed.
/// </summary>
public class buttonDead : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTouchStart() {

	}
	
	void OnTouchEnd() {




	}
	
	void OnTouchDrag() {

	}
}
