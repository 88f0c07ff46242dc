/*
 * Makes the object pulse in size: Start takes the x scale as the minimum and 0.15 above it as the
 * maximum, and Update grows and shrinks a uniform scale between them at 0.12 per second.
 */
using UnityEngine;

public class blockHighlight : MonoBehaviour {

	float scaleFade;
	int scaleStep;
	float scaleMin;
	float scaleMax;
	float scaleRate					= 0.12f;
	
	// Use this for initialization
	void Start () {

		scaleMin = transform.localScale.x;
		scaleMax = transform.localScale.x + 0.15f;
		scaleFade = scaleMin;

	}
	
	// Update is called once per frame
	void Update () {

		if (scaleStep == 0) {
			scaleFade = scaleFade + (scaleRate * Time.deltaTime);
			// Every axis takes the x-based value, so a non-uniform starting scale becomes uniform
			// on the first frame.
			transform.localScale = new Vector3(scaleFade, scaleFade, scaleFade);
			
			if (scaleFade >= scaleMax) {
				scaleStep = 1;			
			}
		} else if (scaleStep == 1) {
			scaleFade = scaleFade - (scaleRate * Time.deltaTime);
			transform.localScale = new Vector3(scaleFade, scaleFade, scaleFade);
			
			if (scaleFade <= scaleMin) {
				scaleStep = 0;			
			}
		
		}


	}
	
	void OnTouchStart() {

	}
	
	void OnTouchEnd() {

	}
	
	void OnTouchDrag() {

	}
}
