/*
 * Tapping a wall finds one object tagged block and calls resetBlocks on its block component; other
 * touch handlers do nothing.
 */
using UnityEngine;

public class walls : MonoBehaviour {
	private GameObject firstTagged;
	private block BL;
	
	void Start () {
	}
	
	void OnTouchStart () {
	}
	
	void OnTouchEnd () {
		firstTagged = GameObject.FindWithTag("block");
		if(firstTagged != null) {
			BL = (block) firstTagged.GetComponent("block");
			BL.resetBlocks();
		}
	}
	
	void OnTouchDrag () {
	}
}
