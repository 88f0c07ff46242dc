/*
 * Handles a tap on a tutorial button. It picks the scene to load from the current mode and its
 * saved resume score, fills in the loading screen text, hides the game GUI and shows the loading
 * screen. It then runs a timed coroutine that steps a progress bar and starts the level loading
 * asynchronously. Start finds every object by path or tag, and OnTouchEnd depends on all of them.
 */
using UnityEngine;
using System.Collections;

public class tutorialButtons : MonoBehaviour {
	private GameObject loadingCamera;
	private GameObject loadingGui;
	private GameObject loadingBarProgress;
	private GameObject loading;
	private GameObject loadingLine1;
	private GameObject loadingLine2;
	private GameObject loadingLine3;
	private GameObject loadingLine4;
	private GameObject blockClear;
	private GameObject blockPanic;
	private GameObject blockChill;
	private string loadLevel;
	private AsyncOperation async = null;
	private Vector3 posBlock = new Vector3(-1.83f,2.4f,0);
	/// <summary>
	/// When true, every mode loads WordsTutorial instead of its own scene or its resume scene.
	/// </summary>
	public bool startOver = false;
	private GameObject guiMain;
	private GameObject menuGui;
	private GameObject blockPause;
	private blockPause BP;
	private GameObject buttonPause;
	private buttonPause PB;
	
	// Use this for initialization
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
		guiMain = GameObject.Find("guiMain");
		menuGui = GameObject.Find("menuGui");
		blockPause = GameObject.FindWithTag("blockPause");
		BP = (blockPause) blockPause.GetComponent("blockPause");
		buttonPause = GameObject.FindWithTag("pauseButton");
		PB = (buttonPause) buttonPause.GetComponent("buttonPause");
	}
	
	/// <summary>
	/// Only plays the button sound; the tap is acted on when the touch ends.
	/// </summary>
	void OnTouchStart() {
		AudioManager.instance.playButtonSound();
	}
	
	/// <summary>
	/// For each mode, startOver is checked first, then a resume score of at least 1 picks the Load
	/// scene, otherwise the fresh scene. For example, Panic with startOver false and
	/// resumePanicScore 3 loads WordsPanicLoad. If thisMode matches no branch, loadLevel keeps its
	/// earlier value.
	/// </summary>
	public void OnTouchEnd(){	
		if(GameManager.instance.thisMode == "Clear") {
			if(startOver) {
				loadLevel = "WordsTutorial";	
			} else if(GameManager.instance.resumeClearScore >= 1) {
				loadLevel = "WordsClearLoad";
			} else {
				loadLevel = "WordsClear";
			}
			// Moves the selected mode's block to the same spot on the loading screen.
			blockClear.transform.localPosition = posBlock;
			loadingLine1.guiText.text = "Clear Mode";
			loadingLine2.guiText.text = "Every word you play";
			loadingLine3.guiText.text = "adds more letters.";
			loadingLine4.guiText.text = "Try to clear 100%.";
		} else if(GameManager.instance.thisMode == "Panic") {
			if(startOver) {
				loadLevel = "WordsTutorial";			
			} else if(GameManager.instance.resumePanicScore >= 1) {
				loadLevel = "WordsPanicLoad";
			} else {
				loadLevel = "WordsPanic";
			}
			blockPanic.transform.localPosition = posBlock;
			loadingLine1.guiText.text = "Panic Mode";
			loadingLine2.guiText.text = "Letters are added";
			loadingLine3.guiText.text = "over time. Don't let";
			loadingLine4.guiText.text = "them reach the top!";
		} else if(GameManager.instance.thisMode == "Chill") {
			if(startOver) {
				loadLevel = "WordsTutorial";			
			} else if(GameManager.instance.resumeChillScore >= 1) {
				loadLevel = "WordsChillLoad";
			} else {
				loadLevel = "WordsChill";
			}
			blockChill.transform.localPosition = posBlock;
			loadingLine1.guiText.text = "Chill Mode";
			loadingLine2.guiText.text = "Play words to clear";
			loadingLine3.guiText.text = "away the board.";
			loadingLine4.guiText.text = "Try to clear 100%.";
		}
		// Moves the main and menu GUI roots to x = -100 while the loading GUI is moved to the
		// origin.
		guiMain.transform.position = (Vector3.left*100);
		menuGui.transform.position = (Vector3.left*100);
		WordManager.instance.hideAllGui();
		loading.guiText.enabled = true;
		loadingLine1.guiText.enabled = true;
		loadingLine2.guiText.enabled = true;
		loadingLine3.guiText.enabled = true;
		loadingLine4.guiText.enabled = true;
		loadingGui.transform.position = (Vector3.zero);
		loadingCamera.camera.depth = 0;
		// Panic also resets the pause menu position and sets timeScale to 1.5. WaitForSeconds uses
		// scaled time, so the 2.8 seconds of waits in loadScene then pass in about 1.87 real
		// seconds.
		if(GameManager.instance.thisMode == "Panic") {
			PB.menuPos = 0;
			Time.timeScale = 1.5f;
			blockPause.renderer.sharedMaterial.mainTexture = BP.blockTexture;
		}
		// Started by name, so StopCoroutine("loadScene") could stop it.
		StartCoroutine("loadScene");
	}
	
	/// <summary>
	/// Empty so the drag message sent through SendMessage finds a receiver.
	/// </summary>
	void OnTouchDrag(){
	}
	
	/// <summary>
	/// Moves the bar from x -8 to -1 on a fixed schedule rather than from load progress. The level
	/// load starts after 2.15 seconds of waiting, the bar keeps stepping while it loads, and the
	/// final yield waits for the load to finish.
	/// </summary>
	private IEnumerator loadScene() {
		yield return new WaitForSeconds(0.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-8f, -3.411768f, -0.9f);	
		yield return new WaitForSeconds(1.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-6f, -3.411768f, -0.9f);	
		yield return new WaitForSeconds(0.65f);
		loadingBarProgress.transform.localPosition = new Vector3(-5f, -3.411768f, -0.9f);	
		async = Application.LoadLevelAsync(loadLevel);	
		yield return new WaitForSeconds(0.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-3f, -3.411768f, -0.9f);	
		yield return new WaitForSeconds(0.25f);
		loadingBarProgress.transform.localPosition = new Vector3(-2f, -3.411768f, -0.9f);
		yield return new WaitForSeconds(0.15f);
		loadingBarProgress.transform.localPosition = new Vector3(-1f, -3.411768f, -0.9f);
		yield return async;	
	}
}
