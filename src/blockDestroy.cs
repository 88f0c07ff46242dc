/*
 * Pulses the shared material's color, so every object using that material changes together; red
 * stays at 1 while green and blue follow colorFade minus fixed offsets.
 */
using UnityEngine;


public class blockDestroy : MonoBehaviour {

	
	int colorStep;
	float colorFade					= 1.0f;
	float colorRate					= 0.12f;
	
	// Use this for initialization
	void Start () {

		renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.04f,colorFade-0.2f,1));




	}
	
	// Update is called once per frame
	void Update () {

		
		// Starting at 1.0, the first frame flips to fading down; each sweep between 0.84 and 0.99
		// takes about 1.25 seconds at 0.12 per second.
		if (colorStep == 0) {
			colorFade = colorFade + (colorRate * Time.deltaTime);
			renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.04f,colorFade-0.2f,1));
			
			if (colorFade >= 0.99f) {
				colorStep = 1;			
			}
		} else if (colorStep == 1) {
			colorFade = colorFade - (colorRate * Time.deltaTime);
			renderer.sharedMaterial.SetColor("_Color", new Color(1.0f, colorFade-0.04f,colorFade-0.2f,1));
			
			if (colorFade <= 0.84f) {
				colorStep = 0;			
			}
		
		}


	}
}
