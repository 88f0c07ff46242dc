/*
 * Fades a red tint while the public colorStep is 0 or 1, at 0.2 per second. Step 0 raises alpha to
 * 0.3725, which takes about 1.9 s, and step 1 lowers it to 0. Reaching the end clamps colorFade
 * there and sets colorStep back to -1 (idle).
 */
using UnityEngine;

public class popSurrenderFade : MonoBehaviour {

	float colorFade = 0;
	float colorMin = 0f;
	float colorRate = 0.2f;
	float colorMax = 0.3725f;
	public int colorStep = -1;

	void Start () {
		renderer.material.SetColor("_TintColor", new Color(0.7059f, 0.0431f, 0.0431f, 0));
	
	
	}
	
	void Update () {
		if(colorStep == 0){
			colorFade+=colorRate*Time.deltaTime;
			if(colorFade >= colorMax){
				colorStep = -1;
				colorFade = colorMax;
			}
			renderer.material.SetColor("_TintColor", new Color(0.7059f, 0.0431f, 0.0431f, colorFade));
		}
		else if(colorStep == 1){
			colorFade-=colorRate*Time.deltaTime;
			if(colorFade <= colorMin){
				colorStep = -1;
				colorFade = colorMin;
			}
			renderer.material.SetColor("_TintColor", new Color(0.7059f, 0.0431f, 0.0431f, colorFade));
		}
	}

	void OnTouchStart (){
	}
	void OnTouchEnd (){
	}
	void OnTouchDrag (){
	}

}
