using UnityEngine;
using System.Collections;

/// <summary>
/// Removes a debris piece 4.5 seconds after it appears.
/// </summary>
public class blockSplodeFade : MonoBehaviour {

	void Start () {
		StartCoroutine(Fade());
	}
	
	IEnumerator Fade() {

		// Moving to layer 15 first leaves half a second for that layer's handling before the
		// object is destroyed.
		yield return new WaitForSeconds(4f);	// initial delay
		
		//remove layer and splode fade in
		gameObject.layer 				= 15;
		
		yield return new WaitForSeconds(0.5f);
			
		// remove object
		Destroy(gameObject);
			
			
	}

}
