/*
 * Floats a prompt upward while it fades in, then bobs it between posMin and posMax until stopPop
 * hides it. startPop picks either the normal start or one 0.5 higher, with its band, and sets
 * colorStep to 0. Update moves y at 0.15 units per second and switches step each time a band edge
 * is crossed.
 */
using UnityEngine;

public class popSubmitFade : MonoBehaviour {


	Vector3 posStart;
	Vector3 posStartLarge;

	float colorFade = 0;
	float colorRate = 0.45f;
	public int colorStep = -1;

	/// <summary>
	/// Band of local y for the bob; startPop overwrites both with 1.0–1.2 or 1.5–1.7.
	/// </summary>
	public float posMin = 1;
	public float posMax = 1.2f;


	Color colorStart = new Color(0.5f, 0.5f, 0.5f, 0);
	
	void Start () {
		posStart = transform.localPosition;
		posStartLarge = new Vector3(transform.localPosition.x, transform.localPosition.y+0.5f, transform.localPosition.z);
		renderer.material.SetColor("_TintColor", colorStart);

	}
	
	void Update () {
		if(colorStep == 0){
			transform.localPosition = new Vector3(posStart.x, transform.localPosition.y+0.15f*Time.deltaTime, posStart.z);
			// Alpha rises at 0.9 per second and is clamped at 0.5. It is only written in step 0,
			// so steps 1 and 2 keep the last value.
			colorFade+=colorRate*2*Time.deltaTime;
			if(colorFade >= 0.5f){
				colorFade = 0.5f;
			}
			renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			if(transform.localPosition.y >= posMax){
				colorStep = 1;
			}
		}
		else if(colorStep == 1){
			transform.localPosition = new Vector3(posStart.x, transform.localPosition.y-0.15f*Time.deltaTime, posStart.z);
			// Steps 1 and 2 alternate down and up, flipping at posMin and posMax.
			if(transform.localPosition.y <= posMin){
				colorStep = 2;
			}
		}
		else if(colorStep == 2){
			transform.localPosition = new Vector3(posStart.x, transform.localPosition.y+0.15f*Time.deltaTime, posStart.z);
			if(transform.localPosition.y >= posMax){
				colorStep = 1;
			}
		}

	}
	public void startPop(bool isLarge){
		if(isLarge){
			transform.localPosition = posStartLarge;
			posMin = 1.5f;
			posMax = 1.7f;
			colorStep = 0;
		}
		else{
			transform.localPosition = posStart;
			posMin = 1.0f;
			posMax = 1.2f;
			colorStep = 0;
		}
	}
	public void stopPop(){
		colorStep = -1;
		colorFade = 0;
		renderer.material.SetColor("_TintColor", colorStart);
	}
	void OnTouchStart (){
	}
	void OnTouchEnd (){
	}
	void OnTouchDrag (){
	}

}
