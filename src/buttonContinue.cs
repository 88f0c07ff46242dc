/*
 * Continue button that starts the current mode over: Start looks up the loading screen and pause
 * objects and sets thisMode from the scene name, and a touch release clears that mode's saved
 * progress, shows a random tip on the loading screen, undoes any Panic pause, saves, and runs
 * loadScene, which steps a progress bar on timed waits while the title scene loads asynchronously.
 */
using UnityEngine;
using System.Collections;

public class buttonContinue : MonoBehaviour {
	
	/// <summary>
	/// Null when the scene is none of the six names below; OnTouchEnd then resets no values and
	/// skips the Panic cleanup.
	/// </summary>
	string thisMode;

	GameObject loadingCamera;
	GameObject loadingGui;
	GameObject loadingBarProgress;
	GameObject loading;
	GameObject loadingLine1;
	GameObject loadingLine2;
	GameObject loadingLine3;
	GameObject loadingLine4;
	GameObject blockClear;
	GameObject blockPanic;
	GameObject blockChill;
	string loadLevel;
	AsyncOperation async;

	int randomLoad;
	
	GameObject guiMain;			
	GameObject menuGui;
	GameObject blockPause;
	blockPause BP;
	GameObject buttonPause;
	buttonPause PB;

	Vector3 posBlock			= new Vector3(-1.83f, 2.4f, 0);

	// Use this for initialization
	void Start () {
	
		// Every lookup happens once here, so OnTouchEnd relies on Start having run and on these
		// objects existing at scene start.
		loadingCamera 			= GameObject.Find ("loadingParent/Loading Camera");
		loadingGui 				= GameObject.Find ("loadingGui");
		loadingBarProgress 		= GameObject.Find ("loadingParent/loadingBarProgress");
		loading 				= GameObject.Find ("loadingGui/loading");
		loadingLine1 			= GameObject.Find ("loadingGui/loadingLine1");
		loadingLine2 			= GameObject.Find ("loadingGui/loadingLine2");
		loadingLine3 			= GameObject.Find ("loadingGui/loadingLine3");
		loadingLine4 			= GameObject.Find ("loadingGui/loadingLine4");
		blockClear 				= GameObject.Find ("loadingParent/blockClear");
		blockPanic 				= GameObject.Find ("loadingParent/blockPanic");
		blockChill 				= GameObject.Find ("loadingParent/blockChill");

		guiMain					= GameObject.Find("guiMain");
		menuGui					= GameObject.Find("menuGui");
		blockPause 				= GameObject.FindWithTag("blockPause");
		BP 						= (blockPause)blockPause.GetComponent("blockPause");
		buttonPause 			= GameObject.FindWithTag("pauseButton");
		PB 						= (buttonPause)buttonPause.GetComponent("buttonPause");

		// adjust loading labels for iPhone resolutions
		if ((float)Screen.width/(float)Screen.height <= 0.67f) {	
						loadingLine3.transform.position = new Vector3(loadingLine3.transform.position.x, loadingLine3.transform.position.y-0.005f, loadingLine3.transform.position.z);
						loadingLine4.transform.position = new Vector3(loadingLine4.transform.position.x, loadingLine4.transform.position.y-0.01f, loadingLine4.transform.position.z);
		}



		// Each mode matches both its plain and its Load scene name, so both variants get the same
		// reset.
		if (Application.loadedLevelName == "WordsClear" || Application.loadedLevelName == "WordsClearLoad") {
			thisMode		= "Clear";
		} else if (Application.loadedLevelName == "WordsPanic"  || Application.loadedLevelName == "WordsPanicLoad") {
			thisMode		= "Panic";
		} else if (Application.loadedLevelName == "WordsChill"  || Application.loadedLevelName == "WordsChillLoad") {
			thisMode		= "Chill";
		}



	}
	
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	public void OnTouchEnd() {





		// The resume values and best word score go to 0 and the best word becomes NONE, before the
		// save below writes them.
		if (thisMode == "Clear") {
			GameManager.instance.resumeClearPercent			= 0;
			GameManager.instance.resumeClearScore			= 0;
			GameManager.instance.bestWordClear				= "NONE";
			GameManager.instance.bestWordClearScore			= 0;

		} else if (thisMode == "Panic") {
			GameManager.instance.resumePanicScore			= 0;
			GameManager.instance.resumePanicWordCount		= 0;
			GameManager.instance.bestWordPanic				= "NONE";
			GameManager.instance.bestWordPanicScore			= 0;
			
		} else if (thisMode == "Chill") {
			GameManager.instance.resumeChillPercent			= 0;
			GameManager.instance.resumeChillScore			= 0;
			GameManager.instance.bestWordChill				= "NONE";
			GameManager.instance.bestWordChillScore			= 0;
		}



		//show loading
		randomLoad			= Random.Range(1, 4);

		// Random.Range with ints excludes the upper bound, so randomLoad is 1, 2 or 3 and each
		// picks one mode's block and tip text.
		if (randomLoad == 1) {
			blockClear.transform.localPosition			= posBlock;
			loadingLine1.guiText.text	= "Play Clear";
			loadingLine2.guiText.text	= "Every word you play";
			loadingLine3.guiText.text	= "adds more letters.";
			loadingLine4.guiText.text	= "Try to clear 100%.";
	
		} else if (randomLoad == 2) {
			blockPanic.transform.localPosition			= posBlock;
			loadingLine1.guiText.text	= "Play Panic";
			loadingLine2.guiText.text	= "Letters are added";
			loadingLine3.guiText.text	= "over time. Don't let";
			loadingLine4.guiText.text	= "them reach the top!";

		} else {
			blockChill.transform.localPosition			= posBlock;
			loadingLine1.guiText.text	= "Play Chill";
			loadingLine2.guiText.text	= "Play words to clear";
			loadingLine3.guiText.text	= "away the board.";
			loadingLine4.guiText.text	= "Try to clear 100%.";
		}


		//hide gui before object gets ready
		guiMain.transform.position		= Vector3.left;
		menuGui.transform.position		= Vector3.left;
		WordManager.instance.hideAllGui();

		// display Loading
		loading.guiText.enabled			= true;
		loadingLine1.guiText.enabled	= true;
		loadingLine2.guiText.enabled	= true;
		loadingLine3.guiText.enabled	= true;
		loadingLine4.guiText.enabled	= true;
		loadingGui.transform.position	= Vector3.zero;
		loadingCamera.camera.depth		= 0;	// render in camera


		//if loading from Panic mode, reset the pause button
		if (thisMode == "Panic") {
			// Setting menuPos to 0 halts any menu slide in buttonPause.Update; the time scale goes
			// back to 1.5 because a Panic pause sets it to 0 and the WaitForSeconds calls in
			// loadScene run on scaled time, so they would not finish at 0.
			PB.menuPos					= 0;
			Time.timeScale 				= 1.5f;											// Panic mode time scale
			BP.renderer.sharedMaterial.mainTexture = BP.blockTexture;					// pause button texture
		}


		// save it all
		GameManager.instance.SaveGame();


		// load next level
		loadLevel 						= "WordsTitle";
		// The save above runs after the resets, so the cleared values are what gets stored.
		StartCoroutine("loadScene");
	
	
	
	}
	
	void OnTouchDrag() {

	}
	
	/// <summary>
	/// The waits total 2.9 seconds of scaled time, about 1.93 real seconds at a time scale of 1.5;
	/// the bar steps from x -8 to -1 and the load starts after the first 2.5.
	/// </summary>
	IEnumerator loadScene() {
	
		yield return new WaitForSeconds(0.25f);																			// shortened delay for testing
		loadingBarProgress.transform.localPosition		= new Vector3(-8, -3.411768f,-0.9f);							// show progress
		yield return new WaitForSeconds(1.25f);																			// shortened delay for testing
	
		loadingBarProgress.transform.localPosition		= new Vector3(-6, -3.411768f,-0.9f);							// show progress
		yield return new WaitForSeconds(0.65f);																			// shortened delay for testing
	
		loadingBarProgress.transform.localPosition		= new Vector3(-5, -3.411768f,-0.9f);							// show progress
		yield return new WaitForSeconds(0.35f);																			// fake delay
	
		loadingBarProgress.transform.localPosition		= new Vector3(-3f, -3.411768f,-0.9f);							// show progress
		// The level loads in the background during the last bar steps, and yielding the operation
		// at the end waits until it completes.
		async 											= Application.LoadLevelAsync(loadLevel);						// load level
		yield return new WaitForSeconds(0.25f);																			// shortened delay for testing
		
		loadingBarProgress.transform.localPosition		= new Vector3(-2f, -3.411768f,-0.9f);							// show progress
		yield return new WaitForSeconds(0.15f);																			// fake delay
	
		loadingBarProgress.transform.localPosition		= new Vector3(-1.0f, -3.411768f,-0.9f);							// show progress
		yield return async;																								// complete load

	}
}
