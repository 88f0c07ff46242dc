/*
 * Pulses a red line's scale and alpha between its starting x scale and 0.6 more, at 0.6 per
 * second. Setting scaleStep to 0 starts growing and 1 shrinks. At the minimum it loops with
 * colorRamp taken from colorRampWait, or stops and goes transparent when colorRampWait is 0.
 */
using UnityEngine;

public class topLine : MonoBehaviour {
	
	float scaleFade = 0;
	float scaleRate = 0.6f;
	public int scaleStep = 0;
	float scaleMin;
	float scaleMax;
	
	float colorFade = 0.05f;
	float colorRate = 0.12f;

	public float colorRamp;
	public float colorRampWait;

	void Start () {
		scaleMin = transform.localScale.x;
		scaleMax = transform.localScale.x + 0.6f;
		scaleFade = scaleMin;
		colorRamp = 0;
		scaleStep = -1;
		renderer.material.SetColor("_TintColor", new Color(1, 0.1f, 0.1f, 0));
	}
	
	void Update () {
		if(scaleStep == 0){
			scaleFade+=scaleRate*Time.deltaTime;
			// The y scale stays at 3% of the x and z scale.
			transform.localScale = new Vector3(scaleFade, scaleFade*0.03f, scaleFade);
			colorFade+=colorRate*Time.deltaTime;
			// Alpha is colorFade times colorRamp. colorRamp is 0 after Start, so the first cycle
			// is invisible unless colorRamp is set elsewhere.
			renderer.material.SetColor("_TintColor", new Color(1, 0.1f, 0.1f, colorFade*colorRamp));
			if(scaleFade >= scaleMax){
				scaleStep = 1;
			}
		}
		else if(scaleStep == 1){
			scaleFade-=scaleRate*Time.deltaTime;
			transform.localScale = new Vector3(scaleFade, scaleFade*0.03f, scaleFade);
			colorFade-=colorRate*Time.deltaTime;
			renderer.material.SetColor("_TintColor", new Color(1, 0.1f, 0.1f, colorFade*colorRamp));
			if(scaleFade <= scaleMin){
				scaleStep = 0;
				colorRamp = colorRampWait;
				if(colorRampWait == 0){
					scaleStep = -1;
					renderer.material.SetColor("_TintColor", new Color(1, 0.1f, 0.1f, 0));
				}
			}
		}
	}
	void OnTouchStart (){
	}
	void OnTouchEnd (){
	}
	void OnTouchDrag (){
	}

}
