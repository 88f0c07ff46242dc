/*
 * Shows a score of up to four digits as a popup that rises while fading in, then keeps rising
 * while fading out. popScore takes the score as a decimal string and moves the group sideways by
 * its length. It passes each place's digit, or 10 for a place the score does not reach, to the
 * popScoreDigit component of that place's object, then sets colorStep to 0. Update runs the fade:
 * step 0 raises the digits at 0.5 units per second and brightens them, step 1 fades them, and the
 * end of step 1 resets everything to idle (-1). Start must run before popScore, because it looks
 * up the digit objects.
 */
using UnityEngine;

public class popScoreFade : MonoBehaviour {

	/// <summary>
	/// Looked up by path in Start; digit0 is the units place and digit1000 the thousands place.
	/// </summary>
	GameObject digit0;	
	GameObject digit10;	
	GameObject digit100;	
	GameObject digit1000;	
	popScoreDigit PSD0;
	popScoreDigit PSD10;
	popScoreDigit PSD100;
	popScoreDigit PSD1000;

	string string0;
	string string10;
	string string100;
	string string1000;
	
	/// <summary>
	/// Local positions captured in Start. Update pins x and z to these while y drifts, and the end
	/// of the fade restores them whole.
	/// </summary>
	Vector3 posStart0; 
	Vector3 posStart10;
	Vector3 posStart100; 
	Vector3 posStart1000;


	/// <summary>
	/// Alpha written to every digit's _TintColor. It climbs to colorMax in step 0 and falls back to
	/// colorMin in step 1.
	/// </summary>
	float colorFade = 0;
	float colorMin = 0;
	float colorRate = 0.3f;
	float colorMax = 0.5f;
	/// <summary>
	/// -1 idle, 0 fading in, 1 fading out.
	/// </summary>
	public int colorStep = -1;

	Color colorStart = new Color(0.5f, 0.5f, 0.5f, 0);

	void Start () {
		digit0 = GameObject.Find("cameraParent/popUps/popScore/digit0");
		digit10 = GameObject.Find("cameraParent/popUps/popScore/digit10");
		digit100 = GameObject.Find("cameraParent/popUps/popScore/digit100");
		digit1000 = GameObject.Find("cameraParent/popUps/popScore/digit1000");
		PSD0 = (popScoreDigit)digit0.GetComponent("popScoreDigit");
		PSD10 = (popScoreDigit)digit10.GetComponent("popScoreDigit");
		PSD100 = (popScoreDigit)digit100.GetComponent("popScoreDigit");
		PSD1000 = (popScoreDigit)digit1000.GetComponent("popScoreDigit");
		posStart0 = digit0.transform.localPosition;
		posStart10 = digit10.transform.localPosition;
		posStart100 = digit100.transform.localPosition;
		posStart1000 = digit1000.transform.localPosition;
		digit0.renderer.material.SetColor("_TintColor", colorStart);
		digit10.renderer.material.SetColor("_TintColor", colorStart);
		digit100.renderer.material.SetColor("_TintColor", colorStart);
		digit1000.renderer.material.SetColor("_TintColor", colorStart);
	
	
	}
	
	void Update () {
		
		if(colorStep == 0){
			digit0.transform.localPosition = new Vector3(posStart0.x, digit0.transform.localPosition.y+0.5f*Time.deltaTime, posStart0.z);
			digit10.transform.localPosition = new Vector3(posStart10.x, digit10.transform.localPosition.y+0.5f*Time.deltaTime, posStart10.z);
			digit100.transform.localPosition = new Vector3(posStart100.x, digit100.transform.localPosition.y+0.5f*Time.deltaTime, posStart100.z);
			digit1000.transform.localPosition = new Vector3(posStart1000.x, digit1000.transform.localPosition.y+0.5f*Time.deltaTime, posStart1000.z);

			// Fade-in runs at colorRate*4 = 1.2 per second, so alpha reaches 0.5 in about 0.42 s.
			// The fade-out at 0.3 per second takes about 1.67 s.
			colorFade+=colorRate*4*Time.deltaTime;
			digit0.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			digit10.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			digit100.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			digit1000.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			if(colorFade >= colorMax){
				colorStep = 1;
			}

		}
		else if(colorStep == 1){
			digit0.transform.localPosition = new Vector3(posStart0.x, digit0.transform.localPosition.y+0.5f*Time.deltaTime, posStart0.z);
			digit10.transform.localPosition = new Vector3(posStart10.x, digit10.transform.localPosition.y+0.5f*Time.deltaTime, posStart10.z);
			digit100.transform.localPosition = new Vector3(posStart100.x, digit100.transform.localPosition.y+0.5f*Time.deltaTime, posStart100.z);
			digit1000.transform.localPosition = new Vector3(posStart1000.x, digit1000.transform.localPosition.y+0.5f*Time.deltaTime, posStart1000.z);

			colorFade-=colorRate*Time.deltaTime;
			digit0.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			digit10.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			digit100.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			digit1000.renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, colorFade));
			// Reaching colorMin returns to idle and puts each digit back at its start position
			// with the transparent start colour, so the next pop begins from the same layout.
			if(colorFade <= colorMin){
				colorStep = -1;
				digit0.transform.localPosition = posStart0;
				digit10.transform.localPosition = posStart10;
				digit100.transform.localPosition = posStart100;
				digit1000.transform.localPosition = posStart1000;
				digit0.renderer.material.SetColor("_TintColor", colorStart);
				digit10.renderer.material.SetColor("_TintColor", colorStart);
				digit100.renderer.material.SetColor("_TintColor", colorStart);
				digit1000.renderer.material.SetColor("_TintColor", colorStart);
			}
		}
	}
	public void popScore(string lastScore){
		// Positions the group by digit count, 0.15 further right per extra digit: "7" sits at x
		// -0.3 and "1234" at x 0.15. Longer strings keep the previous position.
		if(lastScore.Length == 1){
			transform.localPosition = new Vector3(-0.3f, 0, 0);
		}
		else if(lastScore.Length == 2){
			transform.localPosition = new Vector3(-0.15f, 0, 0);
		}
		else if(lastScore.Length == 3){
			transform.localPosition = new Vector3(0, 0, 0);
		}
		else if(lastScore.Length == 4){
			transform.localPosition = new Vector3(0.15f, 0, 0);
		}

		// Digits are read from the right end of the string. For "345", Length-3 is index 0, so
		// hundreds gets 3, tens 4, units 5, and thousands gets 10. float.Parse throws on a
		// character that is not a number.
		if(lastScore.Length >= 4){
			string1000 = lastScore.Substring(lastScore.Length-4, 1);
			PSD1000.ShiftMesh(float.Parse(string1000));
		}
		else{
			PSD1000.ShiftMesh(10);
		}

		if(lastScore.Length >= 3){
			string100 = lastScore.Substring(lastScore.Length-3, 1);
			PSD100.ShiftMesh(float.Parse(string100));
		}
		else{
			PSD100.ShiftMesh(10);
		}

		if(lastScore.Length >= 2){
			string10 = lastScore.Substring(lastScore.Length-2, 1);
			PSD10.ShiftMesh(float.Parse(string10));
		}
		else{
			PSD10.ShiftMesh(10);
		}

		if(lastScore.Length >= 1){
			string0 = lastScore.Substring(lastScore.Length-1, 1);
			PSD0.ShiftMesh(float.Parse(string0));
		}
		else{
			PSD0.ShiftMesh(10);
		}

		// Step 0 starts from the current colorFade value.
		colorStep = 0;
	
	}
	void OnTouchStart (){
	}
	void OnTouchEnd (){
	}
	void OnTouchDrag (){
	}

}
