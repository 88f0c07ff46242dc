/*
 * Pulses the shared material's color with red at 1 and green and blue both at colorFade minus 0.1.
 */
using UnityEngine;

public class blockOn : MonoBehaviour {

	int colorStep;
	float colorFade						= 0.9f;
	float colorRate						= 0.12f;
	
	// Use this for initialization
	void Start () {
	
		renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.1f,colorFade-0.1f,1));
	}
	
	// Update is called once per frame
	void Update () {

		// From 0.9 it first rises to 0.99 in about 0.75 seconds at 0.12 per second, then swings
		// between 0.84 and 0.99.
		if (colorStep == 0) {
			colorFade = colorFade + (colorRate * Time.deltaTime);
			renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.1f,colorFade-0.1f,1));
			
			if (colorFade >= 0.99f) {
				colorStep = 1;			
			}
		} else if (colorStep == 1) {
			colorFade = colorFade - (colorRate * Time.deltaTime);
			renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.1f,colorFade-0.1f,1));
			
			if (colorFade <= 0.84f) {
				colorStep = 0;			
			}
		
		}



	}
}
