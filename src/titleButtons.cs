/*
 * Title-screen mode button. Touching it gives its children the highlighted material and plays the
 * button sound, and a drag restores the normal material. Releasing without a drag picks a scene
 * from the first mode flag that is set (Clear, then Panic, then Chill), fills in the loading text
 * and starts a timed loading sequence. OnTouchStart, OnTouchEnd and OnTouchDrag are reached by
 * SendMessage from touchManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class titleButtons : MonoBehaviour {
	public Material blockMaterial;
	public Material blockOnMaterial;
	public bool isClearMode;
	public bool isPanicMode;
	public bool isChillMode;

	Vector3 posBlock = new Vector3(-1.83f, 2.4f, 0);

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
	
	GameObject pauseButton;
	buttonPause BP;


	void Start () {
		loadingCamera = GameObject.Find("loadingParent/Loading Camera");
		loadingGui = GameObject.Find("loadingGui");
		loadingBarProgress = GameObject.Find("loadingParent/loadingBarProgress");
		loading = GameObject.Find("loadingGui/loading");
		loadingLine1 = GameObject.Find("loadingGui/loadingLine1");
		loadingLine2 = GameObject.Find("loadingGui/loadingLine2");
		loadingLine3 = GameObject.Find("loadingGui/loadingLine3");
		loadingLine4 = GameObject.Find("loadingGui/loadingLine4");
		blockClear = GameObject.Find("loadingParent/blockClear");
		blockPanic = GameObject.Find("loadingParent/blockPanic");
		blockChill = GameObject.Find("loadingParent/blockChill");

		pauseButton = GameObject.FindWithTag("pauseButton");
		BP = (buttonPause)pauseButton.GetComponent("buttonPause");
	}

	/// <summary>
	/// Runs per child: each child gets blockOnMaterial, and the button sound plays once per child.
	/// </summary>
	void OnTouchStart (){

		foreach (Transform button in transform)
		{		

			button.renderer.material = blockOnMaterial;
			AudioManager.instance.playButtonSound();


		}


	}
	public void OnTouchEnd (){


		if(isClearMode == true){
			// A saved resume score of 1 or more loads the scene with "Load" appended; otherwise
			// the plain mode scene loads.
			if(GameManager.instance.resumeClearScore >= 1){
				loadLevel = "WordsClearLoad";
			}
			else{
				loadLevel = "WordsClear";
			}
			// Moves this mode's block graphic to posBlock on the loading screen.
			blockClear.transform.localPosition = posBlock;
			loadingLine1.guiText.text = "Clear Mode";
			loadingLine2.guiText.text = "Every word you play";
			loadingLine3.guiText.text = "adds more letters.";
			loadingLine4.guiText.text = "Try to clear 100%.";

			GameManager.instance.thisMode = "Clear";
			

		}
		else if(isPanicMode == true){
			if(GameManager.instance.resumePanicScore >= 1){
				loadLevel = "WordsPanicLoad";
			}
			else{
				loadLevel = "WordsPanic";
			}
			blockPanic.transform.localPosition = posBlock;
			loadingLine1.guiText.text = "Panic Mode";
			loadingLine2.guiText.text = "Letters are added";
			loadingLine3.guiText.text = "over time. Don't let";
			loadingLine4.guiText.text = "them reach the top!";

			GameManager.instance.thisMode = "Panic";
			

		}
		else if(isChillMode == true){
			if(GameManager.instance.resumeChillScore >= 1){
				loadLevel = "WordsChillLoad";
			}
			else{
				loadLevel = "WordsChill";
			}
			blockChill.transform.localPosition = posBlock;
			loadingLine1.guiText.text = "Chill Mode";
			loadingLine2.guiText.text = "Play words to clear";
			loadingLine3.guiText.text = "away the board.";
			loadingLine4.guiText.text = "Try to clear 100%.";

			GameManager.instance.thisMode = "Chill";
			

		}

		// When playTutorial is 1, the pause button's buttonPress(0) runs instead of loading, and
		// the flag is reset to 0.
		if(GameManager.instance.playTutorial == 1){
			BP.buttonPress(0);
			GameManager.instance.playTutorial = 0;
		}
		else{

			loading.guiText.enabled = true;
			loadingLine1.guiText.enabled = true;
			loadingLine2.guiText.enabled = true;
			loadingLine3.guiText.enabled = true;
			loadingLine4.guiText.enabled = true;
			// Shows the loading screen by moving loadingGui to the origin and giving the loading
			// camera depth 0, then starts the coroutine by name.
			loadingGui.transform.position = Vector3.zero;
			loadingCamera.camera.depth = 0;
			StartCoroutine("loadScene");	
		}



	}
	void OnTouchDrag (){
		clearButton();
	}
	void clearButton(){
		foreach (Transform button in transform)
		{		
			button.renderer.material = blockMaterial;
		}
	}

	/// <summary>
	/// Moves the progress bar through fixed x positions on a timer, not by real load progress.
	/// After 2.15 s the bar is at x -5 and the async load starts; 0.65 s later the bar reaches x
	/// -1, and the coroutine then waits on the AsyncOperation.
	/// </summary>
	IEnumerator loadScene(){
		yield return new WaitForSeconds(0.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-8, -3.411768f, -0.9f);
		yield return new WaitForSeconds(1.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-6, -3.411768f, -0.9f);
		yield return new WaitForSeconds(0.65f);
		loadingBarProgress.transform.localPosition = new Vector3(-5, -3.411768f, -0.9f);
		async = Application.LoadLevelAsync(loadLevel);
		yield return new WaitForSeconds(0.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-3, -3.411768f, -0.9f);
		yield return new WaitForSeconds(0.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-2, -3.411768f, -0.9f);
		yield return new WaitForSeconds(0.15f);
		loadingBarProgress.transform.localPosition = new Vector3(-1, -3.411768f, -0.9f);
		yield return (async);

	}

}
