/*
 * Pulses the shared material's color with red fixed at 1, green at colorFade minus 0.2 and blue at
 * colorFade minus 0.1.
 */
using UnityEngine;

public class blockEnlarge : MonoBehaviour {


	int colorStep;
	float colorFade					= 1.0f;
	float colorRate					= 0.12f;
	
	// Use this for initialization
	void Start () {

		renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.2f,colorFade-0.1f,1));


	}
	
	// Update is called once per frame
	void Update () {

		// colorFade swings between 0.84 and 0.99 at 0.12 per second, about 1.25 seconds per sweep,
		// and starts by falling from 1.0.
		if (colorStep == 0) {
			colorFade = colorFade + (colorRate * Time.deltaTime);
			renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.2f,colorFade-0.1f,1));
			
			if (colorFade >= 0.99f) {
				colorStep = 1;			
			}
		} else if (colorStep == 1) {
			colorFade = colorFade - (colorRate * Time.deltaTime);
			renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.2f,colorFade-0.1f,1));
			
			if (colorFade <= 0.84f) {
				colorStep = 0;			
			}
		
		}



	}
}
