/*
 * Shakes the camera rig and winds the shake down again. startShake resets the shake ranges, moves
 * touchDead into view and sets isShaking. While isShaking is set, Update jitters the rig's
 * position and the camera's roll, first one way and then the other. When shakeFade is set, Update
 * shrinks all three clamp ranges each frame until the shake dies out. It then restores the ranges,
 * the rest position, zero roll and the hidden touchDead position.
 */
using UnityEngine;

public class cameraParent : MonoBehaviour {
   
   /// <summary>
   /// Frame counter for the shake cycle. Frames 0–3 push one way, 4–6 push back, and at 7 it resets
   /// to 0 and is incremented to 1, so later cycles run 3 + 3 frames plus one idle reset frame.
   /// </summary>
   private int updateStep;
   private Vector3 posStart = new Vector3(0, 5.8f, 0);
   private float randomX;
   private float randomY;
   private float randomZ;
   private float randomRange = 0.05f;
   private float randomRangeY = 0.05f;
   private float clampRange = 0.1f;
   private float clampRangeY = 0.2f;
   
   public bool isShaking;
   public bool shakeFade;
   
   private GameObject mainCamera;
   private float randomCam;
   private float camClampRange = 2.0f;
   
   private GameObject touchDead;
   private Vector3 posDeadOn = new Vector3(0, 1.62f, -14.5f);
   private Vector3 posDeadOff = new Vector3(10, 1.62f, -14.5f);
   
	void Start () {
      mainCamera = GameObject.Find("cameraParent/Main Camera");
      touchDead = GameObject.Find("cameraParent/touchDead");
      
      // Every scene except "WordsTitle" plays this object's default animation on load.
      if (Application.loadedLevelName != "WordsTitle") {
         animation.Play();
      }
   }
   
	void Update () {
      if (shakeFade) {
         clampRange = clampRange * 0.96f;
         clampRangeY = clampRangeY * 0.96f;
         camClampRange = camClampRange * 0.96f;
         // At 4% shrink per frame, clampRange falls from 0.1 to 0.01 or less after about 57 frames
         // (0.96^57 ≈ 0.097), which ends the fade.
         if (clampRange <= 0.01f) {
            isShaking = false;
            shakeFade = false;
            clampRange = 0.1f;
            clampRangeY = 0.2f;
            camClampRange = 2.0f;
            transform.position = posStart;
            mainCamera.transform.localEulerAngles = Vector3.zero;
            touchDead.transform.localPosition = posDeadOff;
         }
      }
      
      if (isShaking) {
         if (updateStep <= 3) {
            randomX = Mathf.Clamp(randomX + Random.Range(0, randomRange), -clampRange, clampRange);
            // Y is clamped to [-clampRangeY, 0] here and to [0, clampRangeY] in the next branch,
            // so the rig dips below 5.9 and then rises above it.
            randomY = Mathf.Clamp(randomX + Random.Range(-randomRangeY, 0), -clampRangeY, 0);
            randomZ = Mathf.Clamp(randomX + Random.Range(0, randomRange), -clampRange, clampRange);
            transform.position = new Vector3(randomX, (5.9f + randomY), randomZ);
            
            // The roll accumulates up to 1 degree per frame but never goes past ±camClampRange,
            // which is 2 degrees at full strength.
            randomCam = Mathf.Clamp(randomCam + Random.Range(0f, 1f), -camClampRange, camClampRange);
            mainCamera.transform.localEulerAngles = new Vector3(0, 0, (0 + randomCam));
         }
         else if (updateStep <= 6) {
            randomX = Mathf.Clamp(randomX + Random.Range(-randomRange, 0), -clampRange, clampRange);
            randomY = Mathf.Clamp(randomX + Random.Range(0, randomRangeY), 0, clampRangeY);
            randomZ = Mathf.Clamp(randomX + Random.Range(-randomRange, 0), -clampRange, clampRange);
            transform.position = new Vector3(randomX, (5.9f + randomY), randomZ);
            
            randomCam = Mathf.Clamp(randomCam + Random.Range(-1f, 0f), -camClampRange, camClampRange);
            mainCamera.transform.localEulerAngles = new Vector3(0, 0, (0 + randomCam));
         }
         else {
            updateStep = 0;
         }
         updateStep += 1;
      }
	}
   
   public void startShake() {
      shakeFade = false;
      clampRange = 0.1f;
      clampRangeY = 0.2f;
      camClampRange = 2.0f;
      // touchDead moves to posDeadOn for the whole shake and returns to posDeadOff only when the
      // fade completes.
      touchDead.transform.localPosition = posDeadOn;
      isShaking = true;
   }
   
}
