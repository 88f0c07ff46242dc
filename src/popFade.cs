/*
 * Animates a pop effect: it drifts upward while its tint alpha rises, then fades out and snaps
 * back. It is idle while colorStep is -1. Setting colorStep to 0 starts the rise. Step 1 is the
 * fade, and at its end the effect returns to step -1 at its starting position.
 */
using UnityEngine;

public class popFade : MonoBehaviour {
	
	Vector3 posStart;
	/// <summary>
	/// This is public so another component can set it to 0 to play the effect. The value -1 means
	/// idle.
	/// </summary>
	public int colorStep = -1;
	float colorFade;
	float colorMin = 0.0f;
	float colorMax = 0.5f;
	float colorRate = 0.3f;
	
	void Start () {
      posStart = transform.localPosition;
      renderer.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, 0.0f));
   }
	
	void Update () {
      if (colorStep == 0) {
         // X and Z are pinned to posStart, so the effect moves only upward, at 0.25 units per
         // second.
         transform.localPosition = new Vector3(posStart.x, transform.localPosition.y + 0.25f * Time.deltaTime, posStart.z);
         // The alpha rises at 1.2 per second, so it reaches colorMax (0.5) in about 0.42 s. The
         // fade back down at 0.3 per second takes about 1.67 s.
         colorFade += colorRate * 4.0f * Time.deltaTime;
         renderer.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, colorFade));
         if (colorFade >= colorMax) {
            colorStep = 1;
         }
      }
      else if (colorStep == 1) {
         transform.localPosition = new Vector3(posStart.x, transform.localPosition.y + 0.25f * Time.deltaTime, posStart.z);
         colorFade -= colorRate *Time.deltaTime;
         renderer.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, colorFade));
         if (colorFade <= colorMin) {
            colorStep = -1;
            transform.localPosition = posStart;
            renderer.material.SetColor ("_TintColor", new Color (0.5f, 0.5f, 0.5f, 0.0f));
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
