/*
 * Plays the end-of-game fireworks. Start caches the scene lights, the score text, the pause button
 * component and one ParticleEmitter from each of the first six child objects. startFireworks runs
 * a timed coroutine that turns the six emitters on one at a time. Each burst rewinds and replays
 * both light animations and plays a firework sound. After the second burst, the end-screen text
 * changes and the pause button handler is called with 2.
 */
using UnityEngine;
using System.Collections;

public class fireWorks : MonoBehaviour {
   
   private GameObject[] fireWork = new GameObject[6];
   private int i;
   
   private ParticleEmitter particleEmit1, particleEmit2, particleEmit3,
   particleEmit4, particleEmit5, particleEmit6;
   
   private GameObject pauseButton;
   private buttonPause BP;
   private GameObject mainLight;
   private GameObject topLight;
   private GameObject guiEndYourScore;
   
	void Start () {
      pauseButton = GameObject.FindWithTag("pauseButton");
      BP = (buttonPause) pauseButton.GetComponent("buttonPause");
      mainLight = GameObject.Find("cameraParent/mainLight");
      topLight = GameObject.Find("topLight");
      guiEndYourScore = GameObject.Find("menuGui/guiEndYourScore");
      
      // The children fill fireWork in hierarchy order, so the transform needs exactly six. Fewer
      // leave null slots for the GetComponent calls below, and a seventh would index past the
      // six-slot array.
      foreach (Transform fw in transform) {
         fireWork[i] = fw.gameObject;
         i += 1;
      }

      particleEmit1 = fireWork[0].GetComponent<ParticleEmitter>();
      particleEmit2 = fireWork[1].GetComponent<ParticleEmitter>();
      particleEmit3 = fireWork[2].GetComponent<ParticleEmitter>();
      particleEmit4 = fireWork[3].GetComponent<ParticleEmitter>();
      particleEmit5 = fireWork[4].GetComponent<ParticleEmitter>();
      particleEmit6 = fireWork[5].GetComponent<ParticleEmitter>();
   
	}
   
   public void startFireworks() {
      // The coroutine is started by name, so StopCoroutine("fireWorksOn") can cancel it. Calling
      // this again while a run is in progress starts a second, overlapping run.
      StartCoroutine("fireWorksOn");
   }
   
   /// <summary>
   /// The bursts fire at 0.2, 1.2, 1.9, 3.7, 4.9 and 5.7 seconds after the start. The cheer sound
   /// plays only once, with the first burst.
   /// </summary>
   IEnumerator fireWorksOn() {
      yield return new WaitForSeconds (0.2f);
      AudioManager.instance.playCheerSound();
      particleEmit1.emit = true;
      mainLight.animation.Rewind();
		mainLight.animation.Play();
      topLight.animation.Rewind();
		topLight.animation.Play();
      AudioManager.instance.playFireworkSound();
      
      yield return new WaitForSeconds (1.0f);
      particleEmit2.emit = true;
      mainLight.animation.Rewind();
		mainLight.animation.Play();
      topLight.animation.Rewind();
		topLight.animation.Play();
      AudioManager.instance.playFireworkSound();
      guiEndYourScore.guiText.text = "You Did It!";
      // The end-screen change happens after the second burst, about 1.2 seconds in. The remaining
      // four bursts keep playing behind it.
      BP.buttonPress(2);
      
      yield return new WaitForSeconds (0.7f);
      particleEmit3.emit = true;
      mainLight.animation.Rewind();
		mainLight.animation.Play();
      topLight.animation.Rewind();
		topLight.animation.Play();
      AudioManager.instance.playFireworkSound();
      
      yield return new WaitForSeconds (1.8f);
      particleEmit4.emit = true;
      mainLight.animation.Rewind();
		mainLight.animation.Play();
      topLight.animation.Rewind();
		topLight.animation.Play();
      AudioManager.instance.playFireworkSound();
      
      yield return new WaitForSeconds (1.2f);
      particleEmit5.emit = true;
      mainLight.animation.Rewind();
		mainLight.animation.Play();
      topLight.animation.Rewind();
		topLight.animation.Play();
      AudioManager.instance.playFireworkSound();
      
      yield return new WaitForSeconds (0.8f);
      particleEmit6.emit = true;
      mainLight.animation.Rewind();
		mainLight.animation.Play();
      topLight.animation.Rewind();
		topLight.animation.Play();
      AudioManager.instance.playFireworkSound();
   }
}
