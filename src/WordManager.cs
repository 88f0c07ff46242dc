/*
 * Tracks the word the player spells from tapped blocks, scores it, checks it against the
 * dictionary component, and keeps the in-game labels, menu labels, saved records and pop-up
 * effects in step with the result. Start finds every label and pop-up by its scene path, nudges
 * the layout for the screen's aspect ratio, picks a mode from the loaded scene name and, in the
 * resume scenes, reloads saved progress from GameManager. During play, addLetter grows and
 * previews the word, submitWord scores it, and blankWord clears it; highScores writes progress and
 * records back to GameManager and schedules celebration pops. These methods share the growing-word
 * fields and the blocksPlayed slots, and offsetMenus is rerun whenever a score label may have
 * changed length.
 */
using System;
using System.Collections;
using UnityEngine;

public class WordManager : MonoBehaviour
{
	/// <summary>
	/// Lazy singleton accessor. It returns the cached instance, or finds one already in the scene,
	/// or as a last resort creates a new GameObject named "Word Manager" carrying this component.
	/// </summary>
	public static WordManager instance
	{
		get
		{
			// The cache is only filled here, so the first access after a scene change pays for a
			// FindObjectOfType scene search.
			if (WordManager.w_Instance == null)
			{
				WordManager.w_Instance = (UnityEngine.Object.FindObjectOfType(typeof(WordManager)) as WordManager);
				if (WordManager.w_Instance == null)
				{
					// The error is logged only in the editor outside play mode, but a new object
					// is still created in every case, so callers never get null back.
					if (Application.isEditor && !Application.isPlaying)
					{
						Debug.LogError("Could not locate a WordManager object.");
					}
					GameObject gameObject = new GameObject();
					gameObject.name = "Word Manager";
					WordManager.w_Instance = (gameObject.AddComponent(typeof(WordManager)) as WordManager);
				}
			}
			return WordManager.w_Instance;
		}
	}

	/// <summary>
	/// Runs once per scene. Every lookup must happen before the calls that dereference the results,
	/// because hideAllGui, the layout nudges and offsetMenus all assume the found objects exist.
	/// </summary>
	private void Start()
	{
		// playingWord and isPlayable are only reset here; nothing else in this class reads or
		// writes them.
		this.playingWord = false;
		this.isPlayable = false;
		this.newHighScore = false;
		// wordDict must sit on the same GameObject as this component, since CheckDict is called
		// through WD in checkWord and submitWord.
		this.WD = base.GetComponent<wordDict>();
		this.guiWord = GameObject.Find("guiMain/guiWord");
		this.guiLastWord = GameObject.Find("guiMain/guiLastWord");
		this.guiWordScore = GameObject.Find("guiMain/guiWordScore");
		this.guiWordLastScore = GameObject.Find("guiMain/guiWordLastScore");
		this.guiScore = GameObject.Find("guiMain/guiScore");
		this.guiPercentage = GameObject.Find("guiMain/guiPercentage");
		this.guiPercentageMark = GameObject.Find("guiMain/guiPercentageMark");
		this.guiWordCount = GameObject.Find("guiMain/guiWordCount");
		this.guiEndBestWord = GameObject.Find("menuGui/guiEndBestWord");
		this.guiEndBestWordEver = GameObject.Find("menuGui/guiEndBestWordEver");
		this.guiEndBestWordEverScore = GameObject.Find("menuGui/guiEndBestWordEverScore");
		this.guiEndBestWordEverWord = GameObject.Find("menuGui/guiEndBestWordEverWord");
		this.guiEndBestWordScore = GameObject.Find("menuGui/guiEndBestWordScore");
		this.guiEndBestWordWord = GameObject.Find("menuGui/guiEndBestWordWord");
		this.guiEndContinue = GameObject.Find("menuGui/guiEndContinue");
		this.guiEndHighScore = GameObject.Find("menuGui/guiEndHighScore");
		this.guiEndHighScoreScore = GameObject.Find("menuGui/guiEndHighScoreScore");
		this.guiEndHighScoreSmall = GameObject.Find("menuGui/guiEndHighScoreSmall");
		this.guiEndYourScore = GameObject.Find("menuGui/guiEndYourScore");
		this.guiEndYourScoreScore = GameObject.Find("menuGui/guiEndYourScoreScore");
		this.guiEndYourScoreSmall = GameObject.Find("menuGui/guiEndYourScoreSmall");
		this.guiMenuBestWord = GameObject.Find("menuGui/guiMenuBestWord");
		this.guiMenuBestWordScore = GameObject.Find("menuGui/guiMenuBestWordScore");
		this.guiMenuBestWordWord = GameObject.Find("menuGui/guiMenuBestWordWord");
		this.guiMenuHighScore = GameObject.Find("menuGui/guiMenuHighScore");
		this.guiMenuHighScoreScore = GameObject.Find("menuGui/guiMenuHighScoreScore");
		this.guiMenuHighScoreSmall = GameObject.Find("menuGui/guiMenuHighScoreSmall");
		this.guiMenuHowtoplay = GameObject.Find("menuGui/guiMenuHowtoplay");
		this.guiMenuResume = GameObject.Find("menuGui/guiMenuResume");
		this.guiMenuSurrender = GameObject.Find("menuGui/guiMenuSurrender");
		this.guiTutContinue = GameObject.Find("menuGui/guiTutContinue");
		this.guiTutPowers1 = GameObject.Find("menuGui/guiTutPowers1");
		this.guiTutPowers2 = GameObject.Find("menuGui/guiTutPowers2");
		this.guiTutPowers3 = GameObject.Find("menuGui/guiTutPowers3");
		this.guiTutPowers4 = GameObject.Find("menuGui/guiTutPowers4");
		this.guiTutPowers5 = GameObject.Find("menuGui/guiTutPowers5");
		this.guiTutPowers6 = GameObject.Find("menuGui/guiTutPowers6");
		this.guiTutPowers7 = GameObject.Find("menuGui/guiTutPowers7");
		this.guiTutPowers8 = GameObject.Find("menuGui/guiTutPowers8");
		this.guiTutPowers9 = GameObject.Find("menuGui/guiTutPowers9");
		this.guiTutPowers10 = GameObject.Find("menuGui/guiTutPowers10");
		this.guiTutPowers11 = GameObject.Find("menuGui/guiTutPowers11");
		// Placed after the menuGui lookups because it disables each of those labels; called any
		// earlier, the fields would still be null.
		this.hideAllGui();
		this.popHighScore = GameObject.Find("cameraParent/popUps/popHighScore");
		this.popBestWord = GameObject.Find("cameraParent/popUps/popBestWord");
		this.popNotFound = GameObject.Find("cameraParent/popUps/popNotFound");
		this.popScore = GameObject.Find("cameraParent/popUps/popScore");
		this.popSubmit = GameObject.Find("cameraParent/popUps/popSubmit");
		this.popUps = GameObject.Find("cameraParent/popUps");
		this.lookDefault = GameObject.Find("cameraParent/lookDefault");
		this.surrenderParent = GameObject.Find("cameraParent/surrenderParent");
		this.guiSurrender = GameObject.Find("cameraParent/surrenderParent/guiSurrender");
		this.surrenderBg = GameObject.Find("cameraParent/surrenderParent/surrenderBg");
		this.surrenderBg2 = GameObject.Find("cameraParent/surrenderParent/surrenderBg2");
		// Fade components are fetched by type name string, and the "as" cast gives null if the
		// named component is absent, so later calls on PHS, PSU and the others depend on these
		// components being on the found objects.
		this.PHS = (this.popHighScore.GetComponent("popFade") as popFade);
		this.PBW = (this.popBestWord.GetComponent("popFade") as popFade);
		this.PNF = (this.popNotFound.GetComponent("popFade") as popFade);
		this.PSU = (this.popSubmit.GetComponent("popSubmitFade") as popSubmitFade);
		this.PSC = (this.popScore.GetComponent("popScoreFade") as popScoreFade);
		this.PSGF = (this.guiSurrender.GetComponent("popSurrenderGuiFade") as popSurrenderGuiFade);
		this.PSF = (this.surrenderBg.GetComponent("popSurrenderFade") as popSurrenderFade);
		this.PSF2 = (this.surrenderBg2.GetComponent("popSurrenderFade") as popSurrenderFade);
		// Starting point that the pop-ups face in Update until a submitted or hinted block moves
		// it.
		this.lookTransform = this.lookDefault.transform.position;
		// The ratio is width over height, so portrait screens give values below 1. For example,
		// 768x1024 gives 0.75 and takes this branch, while 640x1136 gives about 0.563 and takes
		// the else branch with the percent mark set further right.
		if ((float)Screen.width / (float)Screen.height >= 0.74f)
		{
			// Two x positions for the "%" mark: Single sits after a one-digit percentage, Double
			// after a two-digit one, as chosen in the resume branches below.
			this.guiPercentageMarkSingle = new Vector3(0.085f, 0.969f, 0f);
			this.guiPercentageMarkDouble = new Vector3(0.117f, 0.969f, 0f);
		}
		else
		{
			this.guiPercentageMarkSingle = new Vector3(0.09f, 0.969f, 0f);
			this.guiPercentageMarkDouble = new Vector3(0.135f, 0.969f, 0f);
		}
		// Title-screen menu labels get small vertical shifts on taller screens; other scenes get
		// their own sets below.
		if (Application.loadedLevelName == "WordsTitle")
		{
			// The 0.57 test comes before 0.6, so the tallest screens take the larger shifts. A
			// 0.563 screen moves guiMenuHighScore down by about 0.0167, a 0.59 screen only by
			// about 0.0069, and anything above 0.6 keeps its scene positions.
			if ((float)Screen.width / (float)Screen.height <= 0.57f)
			{
				this.guiMenuHighScore.transform.position = new Vector3(this.guiMenuHighScore.transform.position.x, this.guiMenuHighScore.transform.position.y - 0.0166769f, this.guiMenuHighScore.transform.position.z);
				this.guiMenuResume.transform.position = new Vector3(this.guiMenuResume.transform.position.x, this.guiMenuResume.transform.position.y + 0.0068766f, this.guiMenuResume.transform.position.z);
				this.guiMenuSurrender.transform.position = new Vector3(this.guiMenuSurrender.transform.position.x, this.guiMenuSurrender.transform.position.y + 0.0229214f, this.guiMenuSurrender.transform.position.z);
				this.guiMenuHowtoplay.transform.position = new Vector3(this.guiMenuHowtoplay.transform.position.x, this.guiMenuHowtoplay.transform.position.y - 0.013f, this.guiMenuHowtoplay.transform.position.z);
			}
			else if ((float)Screen.width / (float)Screen.height <= 0.6f)
			{
				this.guiMenuHighScore.transform.position = new Vector3(this.guiMenuHighScore.transform.position.x, this.guiMenuHighScore.transform.position.y - 0.0068727f, this.guiMenuHighScore.transform.position.z);
				this.guiMenuResume.transform.position = new Vector3(this.guiMenuResume.transform.position.x, this.guiMenuResume.transform.position.y + 0.0037118f, this.guiMenuResume.transform.position.z);
				this.guiMenuSurrender.transform.position = new Vector3(this.guiMenuSurrender.transform.position.x, this.guiMenuSurrender.transform.position.y + 0.0148472f, this.guiMenuSurrender.transform.position.z);
				this.guiMenuHowtoplay.transform.position = new Vector3(this.guiMenuHowtoplay.transform.position.x, this.guiMenuHowtoplay.transform.position.y - 0.004f, this.guiMenuHowtoplay.transform.position.z);
			}
		}
		else if (Application.loadedLevelName == "WordsTutorial")
		{
			if ((float)Screen.width / (float)Screen.height <= 0.57f)
			{
				this.guiEndContinue.transform.position = new Vector3(this.guiEndContinue.transform.position.x, this.guiEndContinue.transform.position.y - 0.0029695f, this.guiEndContinue.transform.position.z);
				this.guiEndHighScore.transform.position = new Vector3(this.guiEndHighScore.transform.position.x, this.guiEndHighScore.transform.position.y - 0.0044072f, this.guiEndHighScore.transform.position.z);
				this.guiMenuHighScore.transform.position = new Vector3(this.guiMenuHighScore.transform.position.x, this.guiMenuHighScore.transform.position.y - 0.0166769f, this.guiMenuHighScore.transform.position.z);
				this.guiMenuHowtoplay.transform.position = new Vector3(this.guiMenuHowtoplay.transform.position.x, this.guiMenuHowtoplay.transform.position.y + 0.025f, this.guiMenuHowtoplay.transform.position.z);
				this.guiMenuSurrender.transform.position = new Vector3(this.guiMenuSurrender.transform.position.x, this.guiMenuSurrender.transform.position.y + 0.017f, this.guiMenuSurrender.transform.position.z);
				this.guiTutContinue.transform.position = new Vector3(this.guiTutContinue.transform.position.x, this.guiTutContinue.transform.position.y + 0.036f, this.guiTutContinue.transform.position.z);
				this.guiTutPowers1.transform.position = new Vector3(this.guiTutPowers1.transform.position.x, this.guiTutPowers1.transform.position.y - 0.0111358f, this.guiTutPowers1.transform.position.z);
			}
			else if ((float)Screen.width / (float)Screen.height <= 0.6f)
			{
				this.guiEndHighScore.transform.position = new Vector3(this.guiEndHighScore.transform.position.x, this.guiEndHighScore.transform.position.y - 0.0044072f, this.guiEndHighScore.transform.position.z);
				this.guiMenuHighScore.transform.position = new Vector3(this.guiMenuHighScore.transform.position.x, this.guiMenuHighScore.transform.position.y - 0.0068727f, this.guiMenuHighScore.transform.position.z);
				this.guiMenuHowtoplay.transform.position = new Vector3(this.guiMenuHowtoplay.transform.position.x, this.guiMenuHowtoplay.transform.position.y + 0.014f, this.guiMenuHowtoplay.transform.position.z);
				this.guiMenuSurrender.transform.position = new Vector3(this.guiMenuSurrender.transform.position.x, this.guiMenuSurrender.transform.position.y + 0.011f, this.guiMenuSurrender.transform.position.z);
				this.guiTutContinue.transform.position = new Vector3(this.guiTutContinue.transform.position.x, this.guiTutContinue.transform.position.y + 0.02f, this.guiTutContinue.transform.position.z);
				this.guiTutPowers1.transform.position = new Vector3(this.guiTutPowers1.transform.position.x, this.guiTutPowers1.transform.position.y - 0.0037118f, this.guiTutPowers1.transform.position.z);
			}
		}
		else if ((float)Screen.width / (float)Screen.height <= 0.57f)
		{
			this.guiEndBestWord.transform.position = new Vector3(this.guiEndBestWord.transform.position.x, this.guiEndBestWord.transform.position.y - 0.0044072f, this.guiEndBestWord.transform.position.z);
			this.guiEndBestWordEver.transform.position = new Vector3(this.guiEndBestWordEver.transform.position.x, this.guiEndBestWordEver.transform.position.y - 0.0044072f, this.guiEndBestWordEver.transform.position.z);
			this.guiEndBestWordEverScore.transform.position = new Vector3(this.guiEndBestWordEverScore.transform.position.x, this.guiEndBestWordEverScore.transform.position.y - 0.0044072f, this.guiEndBestWordEverScore.transform.position.z);
			this.guiEndBestWordEverWord.transform.position = new Vector3(this.guiEndBestWordEverWord.transform.position.x, this.guiEndBestWordEverWord.transform.position.y - 0.0044072f, this.guiEndBestWordEverWord.transform.position.z);
			this.guiEndBestWordScore.transform.position = new Vector3(this.guiEndBestWordScore.transform.position.x, this.guiEndBestWordScore.transform.position.y - 0.0044072f, this.guiEndBestWordScore.transform.position.z);
			this.guiEndBestWordWord.transform.position = new Vector3(this.guiEndBestWordWord.transform.position.x, this.guiEndBestWordWord.transform.position.y - 0.0044072f, this.guiEndBestWordWord.transform.position.z);
			this.guiEndContinue.transform.position = new Vector3(this.guiEndContinue.transform.position.x, this.guiEndContinue.transform.position.y + 0.028f, this.guiEndContinue.transform.position.z);
			this.guiEndHighScore.transform.position = new Vector3(this.guiEndHighScore.transform.position.x, this.guiEndHighScore.transform.position.y - 0.0044072f, this.guiEndHighScore.transform.position.z);
			this.guiEndHighScoreScore.transform.position = new Vector3(this.guiEndHighScoreScore.transform.position.x, this.guiEndHighScoreScore.transform.position.y - 0.0044072f, this.guiEndHighScoreScore.transform.position.z);
			this.guiEndHighScoreSmall.transform.position = new Vector3(this.guiEndHighScoreSmall.transform.position.x, this.guiEndHighScoreSmall.transform.position.y - 0.0044072f, this.guiEndHighScoreSmall.transform.position.z);
			this.guiEndYourScore.transform.position = new Vector3(this.guiEndYourScore.transform.position.x, this.guiEndYourScore.transform.position.y - 0.0044072f, this.guiEndYourScore.transform.position.z);
			this.guiEndYourScoreScore.transform.position = new Vector3(this.guiEndYourScoreScore.transform.position.x, this.guiEndYourScoreScore.transform.position.y - 0.0044072f, this.guiEndYourScoreScore.transform.position.z);
			this.guiEndYourScoreSmall.transform.position = new Vector3(this.guiEndYourScoreSmall.transform.position.x, this.guiEndYourScoreSmall.transform.position.y - 0.0044072f, this.guiEndYourScoreSmall.transform.position.z);
			this.guiMenuBestWord.transform.position = new Vector3(this.guiMenuBestWord.transform.position.x, this.guiMenuBestWord.transform.position.y - 0.0166769f, this.guiMenuBestWord.transform.position.z);
			this.guiMenuBestWordScore.transform.position = new Vector3(this.guiMenuBestWordScore.transform.position.x, this.guiMenuBestWordScore.transform.position.y - 0.0166769f, this.guiMenuBestWordScore.transform.position.z);
			this.guiMenuBestWordWord.transform.position = new Vector3(this.guiMenuBestWordWord.transform.position.x, this.guiMenuBestWordWord.transform.position.y - 0.0166769f, this.guiMenuBestWordWord.transform.position.z);
			this.guiMenuHighScore.transform.position = new Vector3(this.guiMenuHighScore.transform.position.x, this.guiMenuHighScore.transform.position.y - 0.0166769f, this.guiMenuHighScore.transform.position.z);
			this.guiMenuHighScoreScore.transform.position = new Vector3(this.guiMenuHighScoreScore.transform.position.x, this.guiMenuHighScoreScore.transform.position.y - 0.0166769f, this.guiMenuHighScoreScore.transform.position.z);
			this.guiMenuHighScoreSmall.transform.position = new Vector3(this.guiMenuHighScoreSmall.transform.position.x, this.guiMenuHighScoreSmall.transform.position.y - 0.0166769f, this.guiMenuHighScoreSmall.transform.position.z);
			this.guiMenuHowtoplay.transform.position = new Vector3(this.guiMenuHowtoplay.transform.position.x, this.guiMenuHowtoplay.transform.position.y + 0.025f, this.guiMenuHowtoplay.transform.position.z);
			this.guiMenuSurrender.transform.position = new Vector3(this.guiMenuSurrender.transform.position.x, this.guiMenuSurrender.transform.position.y + 0.017f, this.guiMenuSurrender.transform.position.z);
		}
		else if ((float)Screen.width / (float)Screen.height <= 0.6f)
		{
			this.guiEndContinue.transform.position = new Vector3(this.guiEndContinue.transform.position.x, this.guiEndContinue.transform.position.y + 0.019f, this.guiEndContinue.transform.position.z);
			this.guiMenuBestWord.transform.position = new Vector3(this.guiMenuBestWord.transform.position.x, this.guiMenuBestWord.transform.position.y - 0.0068727f, this.guiMenuBestWord.transform.position.z);
			this.guiMenuBestWordScore.transform.position = new Vector3(this.guiMenuBestWordScore.transform.position.x, this.guiMenuBestWordScore.transform.position.y - 0.0068727f, this.guiMenuBestWordScore.transform.position.z);
			this.guiMenuBestWordWord.transform.position = new Vector3(this.guiMenuBestWordWord.transform.position.x, this.guiMenuBestWordWord.transform.position.y - 0.0068727f, this.guiMenuBestWordWord.transform.position.z);
			this.guiMenuHighScore.transform.position = new Vector3(this.guiMenuHighScore.transform.position.x, this.guiMenuHighScore.transform.position.y - 0.0068727f, this.guiMenuHighScore.transform.position.z);
			this.guiMenuHighScoreScore.transform.position = new Vector3(this.guiMenuHighScoreScore.transform.position.x, this.guiMenuHighScoreScore.transform.position.y - 0.0068727f, this.guiMenuHighScoreScore.transform.position.z);
			this.guiMenuHighScoreSmall.transform.position = new Vector3(this.guiMenuHighScoreSmall.transform.position.x, this.guiMenuHighScoreSmall.transform.position.y - 0.0068727f, this.guiMenuHighScoreSmall.transform.position.z);
			this.guiMenuHowtoplay.transform.position = new Vector3(this.guiMenuHowtoplay.transform.position.x, this.guiMenuHowtoplay.transform.position.y + 0.014f, this.guiMenuHowtoplay.transform.position.z);
			this.guiMenuSurrender.transform.position = new Vector3(this.guiMenuSurrender.transform.position.x, this.guiMenuSurrender.transform.position.y + 0.011f, this.guiMenuSurrender.transform.position.z);
		}
		// The scene name alone selects thisMode, and the "Load" variants pick the same mode as
		// their plain scene. A scene that matches none of these names leaves thisMode as it was
		// set on the component.
		if (Application.loadedLevelName == "WordsClear" || Application.loadedLevelName == "WordsClearLoad")
		{
			this.thisMode = "Clear";
			this.guiMenuBestWordScore.guiText.text = GameManager.instance.bestWordClearScore + " pts";
			this.guiMenuBestWordWord.guiText.text = GameManager.instance.bestWordClear;
			this.guiEndBestWordScore.guiText.text = GameManager.instance.bestWordClearScore + " pts";
			this.guiEndBestWordWord.guiText.text = GameManager.instance.bestWordClear;
			this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
			this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
			this.guiEndHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
			this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
			// Clear mode starts at 10 percent, which is two digits, so the mark goes to the Double
			// position.
			this.guiPercentage.guiText.text = "10";
			this.guiScore.guiText.text = "0 pts";
			this.guiEndYourScoreScore.guiText.text = "10%";
			this.guiEndYourScoreSmall.guiText.text = "(0 pts)";
			// Chill and Panic leave the mark where the scene placed it until a resume branch or
			// other code moves it.
			this.guiPercentageMark.transform.position = this.guiPercentageMarkDouble;
		}
		else if (Application.loadedLevelName == "WordsPanic" || Application.loadedLevelName == "WordsPanicLoad")
		{
			this.thisMode = "Panic";
			this.guiMenuBestWordScore.guiText.text = GameManager.instance.bestWordPanicScore + " pts";
			this.guiMenuBestWordWord.guiText.text = GameManager.instance.bestWordPanic;
			this.guiEndBestWordScore.guiText.text = GameManager.instance.bestWordPanicScore + " pts";
			this.guiEndBestWordWord.guiText.text = GameManager.instance.bestWordPanic;
			// Panic ranks by raw score and shows the word count as the secondary figure, whereas
			// Clear and Chill rank by percentage with points as the secondary figure.
			this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highScorePanic.ToString();
			this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highWordCountPanic + " words)";
			this.guiEndHighScoreScore.guiText.text = GameManager.instance.highScorePanic.ToString();
			this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highWordCountPanic + " words)";
			this.guiScore.guiText.text = "0";
			this.guiWordCount.guiText.text = "0 words";
			this.guiEndYourScoreScore.guiText.text = "0";
			this.guiEndYourScoreSmall.guiText.text = "(0 words)";
		}
		else if (Application.loadedLevelName == "WordsChill" || Application.loadedLevelName == "WordsChillLoad")
		{
			this.thisMode = "Chill";
			this.guiMenuBestWordScore.guiText.text = GameManager.instance.bestWordChillScore + " pts";
			this.guiMenuBestWordWord.guiText.text = GameManager.instance.bestWordChill;
			this.guiEndBestWordScore.guiText.text = GameManager.instance.bestWordChillScore + " pts";
			this.guiEndBestWordWord.guiText.text = GameManager.instance.bestWordChill;
			this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highPercentChill + "%";
			this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreChill + " pts)";
			this.guiEndHighScoreScore.guiText.text = GameManager.instance.highPercentChill + "%";
			this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreChill + " pts)";
			this.guiPercentage.guiText.text = "0";
			this.guiScore.guiText.text = "0 pts";
			this.guiEndYourScoreScore.guiText.text = "0%";
			this.guiEndYourScoreSmall.guiText.text = "(0 pts)";
		}
		else if (Application.loadedLevelName == "WordsTutorial")
		{
			this.thisMode = "Tutorial";
			// The tutorial displays the Clear-mode records, but submitWord never updates per-mode
			// records in Tutorial mode.
			this.guiMenuBestWordScore.guiText.text = GameManager.instance.bestWordClearScore + " pts";
			this.guiMenuBestWordWord.guiText.text = GameManager.instance.bestWordClear;
			this.guiEndBestWordScore.guiText.text = GameManager.instance.bestWordClearScore + " pts";
			this.guiEndBestWordWord.guiText.text = GameManager.instance.bestWordClear;
			this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
			this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
			this.guiEndHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
			this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
			this.guiPercentage.guiText.text = "0";
			this.guiScore.guiText.text = "0 pts";
			this.guiEndYourScoreScore.guiText.text = "0%";
			this.guiEndYourScoreSmall.guiText.text = "(0 pts)";
			this.guiPercentageMark.transform.position = this.guiPercentageMarkSingle;
		}
		// The all-time best word is shared by all modes, so it is filled in after the mode branch.
		this.guiEndBestWordEverScore.guiText.text = GameManager.instance.bestWordEverScore + " pts";
		this.guiEndBestWordEverWord.guiText.text = GameManager.instance.bestWordEver;
		// Resume scenes restore the running totals saved by highScores, so totalScore and
		// wordCount continue from where the last session left off rather than from zero.
		if (Application.loadedLevelName == "WordsClearLoad")
		{
			// The mark follows the digit count of the restored percentage. A saved 9 places it at
			// the Single position and shows "9", while a saved 10 places it at the Double
			// position.
			if (GameManager.instance.resumeClearPercent <= 9)
			{
				this.guiPercentageMark.transform.position = this.guiPercentageMarkSingle;
			}
			else
			{
				this.guiPercentageMark.transform.position = this.guiPercentageMarkDouble;
			}
			this.guiPercentage.guiText.text = GameManager.instance.resumeClearPercent.ToString();
			this.totalScore = GameManager.instance.resumeClearScore;
			this.guiScore.guiText.text = this.totalScore.ToString() + " pts";
			this.guiEndYourScoreScore.guiText.text = GameManager.instance.resumeClearPercent.ToString() + "%";
			this.guiEndYourScoreSmall.guiText.text = "(" + this.totalScore.ToString() + " pts)";
		}
		else if (Application.loadedLevelName == "WordsPanicLoad")
		{
			// Panic resume restores both the score and the word count, because highScores stores
			// both for this mode.
			this.totalScore = GameManager.instance.resumePanicScore;
			this.guiScore.guiText.text = this.totalScore.ToString();
			this.wordCount = GameManager.instance.resumePanicWordCount;
			this.guiWordCount.guiText.text = this.wordCount.ToString() + " words";
			this.guiEndYourScoreScore.guiText.text = this.totalScore.ToString();
			this.guiEndYourScoreSmall.guiText.text = "(" + this.wordCount.ToString() + " words)";
		}
		else if (Application.loadedLevelName == "WordsChillLoad")
		{
			if (GameManager.instance.resumeChillPercent <= 9)
			{
				this.guiPercentageMark.transform.position = this.guiPercentageMarkSingle;
			}
			else
			{
				this.guiPercentageMark.transform.position = this.guiPercentageMarkDouble;
			}
			this.guiPercentage.guiText.text = GameManager.instance.resumeChillPercent.ToString();
			this.totalScore = GameManager.instance.resumeChillScore;
			this.guiScore.guiText.text = this.totalScore.ToString() + " pts";
			this.guiEndYourScoreScore.guiText.text = GameManager.instance.resumeChillPercent.ToString() + "%";
			this.guiEndYourScoreSmall.guiText.text = "(" + this.totalScore.ToString() + " pts)";
		}
		// Run last because it measures the score label text set above; running it earlier would
		// lay the labels out from the scene's placeholder text.
		this.offsetMenus();
	}

	/// <summary>
	/// Turns the pop-up group every frame to face lookTransform, so moving that point aims every
	/// pop at the most recent relevant block.
	/// </summary>
	private void Update()
	{
		this.popUps.transform.LookAt(this.lookTransform);
	}

	/// <summary>
	/// Called once per tapped block. It appends the letter, redraws the preview, records which
	/// block supplied the letter, then validates the word and restarts the idle hint timer.
	/// </summary>
	public void addLetter(string newLetter, int newPoints, GameObject blockPlayed)
	{
		// Clears the last submitted word's labels as soon as a new word begins.
		this.guiLastWord.guiText.text = string.Empty;
		this.guiWordLastScore.guiText.text = string.Empty;
		this.growingWord += newLetter;
		this.growingPoints += newPoints;
		// Wildcards are stored as "." in growingWord, which CheckDict receives, but are shown to
		// the player as "_".
		this.displayGrowingWord = this.growingWord.Replace(".", "_");
		this.guiWord.guiText.text = this.displayGrowingWord;
		// Preview score is collateral points plus the letter sum times the word length. For
		// example, letters worth 2, 1 and 3 with 5 collateral points give 5 + 6 * 3 = 23, shown as
		// "23 pts (3x)".
		this.guiWordScore.guiText.text = this.collateralPoints + this.growingPoints * this.growingWord.Length + " pts (" + this.growingWord.Length + "x)";
		// Slots are indexed by word length, so the first letter lands in slot 1 and slot 0 is
		// never filled. With 16 slots, 15 is the highest index a word can reach.
		this.blocksPlayed[this.growingWord.Length] = blockPlayed;
		AudioManager.instance.playLetterSound(this.growingWord.Length);
		// Only "." counts as a wildcard. The count is cleared only by blankWord.
		if (newLetter == ".")
		{
			this.wildcardCount++;
		}
		// With more than three wildcards the word is not looked up at all, and any highlight
		// particles from an earlier valid prefix are hidden instead.
		if (this.wildcardCount <= 3)
		{
			this.checkWord();
		}
		else
		{
			ParticleManager.hideParticles();
		}
		// Each new letter cancels the showing submit hint and restarts the 6-second wait. The
		// coroutine is started by name so that StopCoroutine with the same string can cancel it.
		this.PSU.stopPop();
		base.StopCoroutine("tapToSubmit");
		base.StartCoroutine("tapToSubmit");
	}

	/// <summary>
	/// Idle hint. If six seconds pass with no new letter, blankWord or submit, it aims the pop-ups
	/// at the last tapped block and starts the submit pop, using the large variant for enlarged
	/// blocks.
	/// </summary>
	private IEnumerator tapToSubmit()
	{
		yield return new WaitForSeconds(6f);
		// The slot can be null, for example after resubmitLetters has cleared slots beyond the
		// kept letters, in which case no hint is shown.
		if (this.blocksPlayed[this.growingWord.Length] != null)
		{
			this.lookTransform = this.blocksPlayed[this.growingWord.Length].transform.position;
			// 1.5624 is the same scale cutoff checkWord uses to tell enlarged blocks from normal
			// ones.
			if (this.blocksPlayed[this.growingWord.Length].transform.localScale.x >= 1.5624f)
			{
				this.PSU.startPop(true);
			}
			else
			{
				this.PSU.startPop(false);
			}
		}
		yield break;
	}

	/// <summary>
	/// Replays OnTouchEnd on the blocks in slots 1 through lastBlock, in order, then empties every
	/// slot after lastBlock up to 15. Slot 0 is skipped, which matches the 1-based filling in
	/// addLetter. Each slot up to lastBlock must still hold a block, or GetComponent is called on
	/// null.
	/// </summary>
	public void resubmitLetters(int lastBlock)
	{
		for (int i = 1; i <= lastBlock; i++)
		{
			block block = (block)this.blocksPlayed[i].GetComponent("block");
			block.OnTouchEnd();
		}
		// Clears leftover references so later code indexed by word length cannot reach blocks from
		// the abandoned tail.
		for (int j = lastBlock + 1; j < 16; j++)
		{
			this.blocksPlayed[j] = null;
		}
	}

	/// <summary>
	/// Collateral points are added once, not multiplied by the word length, and the preview is
	/// redrawn with the same formula addLetter uses.
	/// </summary>
	public void addCollateralPoints(int newPoints)
	{
		this.collateralPoints += newPoints;
		this.guiWordScore.guiText.text = this.collateralPoints + this.growingPoints * this.growingWord.Length + " pts (" + this.growingWord.Length + "x)";
	}

	/// <summary>
	/// Resets every per-word field and cancels the submit hint. In Clear and Chill it may also
	/// schedule the surrender offer, based on the saved percentage.
	/// </summary>
	public void blankWord()
	{
		this.growingWord = string.Empty;
		this.growingPoints = 0;
		this.collateralPoints = 0;
		this.guiWord.guiText.text = this.growingWord;
		this.guiWordScore.guiText.text = string.Empty;
		this.wildcardCount = 0;
		this.PSU.stopPop();
		base.StopCoroutine("tapToSubmit");
		// Nearer to completion means a sooner offer: at 95 percent or more it waits 15 s, at 92 to
		// 94 it waits 30 s, and at 89 to 91 it waits 45 s. Below 89 nothing is scheduled. Each
		// qualifying call starts another delaySurrender, and stopSurrender stops every one of them
		// by name.
		if (this.thisMode == "Clear")
		{
			if (GameManager.instance.resumeClearPercent >= 95)
			{
				this.surrenderDelay = 15f;
				base.StartCoroutine("delaySurrender");
			}
			else if (GameManager.instance.resumeClearPercent >= 92)
			{
				this.surrenderDelay = 30f;
				base.StartCoroutine("delaySurrender");
			}
			else if (GameManager.instance.resumeClearPercent >= 89)
			{
				this.surrenderDelay = 45f;
				base.StartCoroutine("delaySurrender");
			}
		}
		else if (this.thisMode == "Chill")
		{
			if (GameManager.instance.resumeChillPercent >= 95)
			{
				this.surrenderDelay = 15f;
				base.StartCoroutine("delaySurrender");
			}
			else if (GameManager.instance.resumeChillPercent >= 92)
			{
				this.surrenderDelay = 30f;
				base.StartCoroutine("delaySurrender");
			}
			else if (GameManager.instance.resumeChillPercent >= 89)
			{
				this.surrenderDelay = 45f;
				base.StartCoroutine("delaySurrender");
			}
		}
	}

	/// <summary>
	/// Live validity check while spelling. Words shorter than three letters are ignored, and a
	/// dictionary hit lights each played block with particles and plays the word sound.
	/// </summary>
	private void checkWord()
	{
		if (this.growingWord.Length >= 3)
		{
			// CheckDict returns the string "ppp" when the word is not found. Any other return is
			// treated as the matched word.
			string text = this.WD.CheckDict(this.growingWord, this.wildcardCount);
			if (text != "ppp")
			{
				// Walks slots 1 through the word length, which addLetter has filled for the
				// current word.
				for (int i = 1; i <= this.growingWord.Length; i++)
				{
					if (this.blocksPlayed[i].transform.localScale.x >= 1.5624f)
					{
						// Enlarged blocks get a particle raised by 1 unit with size 2.1, and
						// normal blocks one raised by 0.5 with size 1.1.
						this.blockCenter = new Vector3(this.blocksPlayed[i].transform.position.x, this.blocksPlayed[i].transform.position.y + 1f, this.blocksPlayed[i].transform.position.z);
						ParticleManager.spawnParticle(this.blockCenter, 2.1f);
					}
					else
					{
						this.blockCenter = new Vector3(this.blocksPlayed[i].transform.position.x, this.blocksPlayed[i].transform.position.y + 0.5f, this.blocksPlayed[i].transform.position.z);
						ParticleManager.spawnParticle(this.blockCenter, 1.1f);
					}
				}
				AudioManager.instance.playWordSound();
			}
			else
			{
				ParticleManager.hideParticles();
			}
		}
	}

	/// <summary>
	/// Scores the current word. It returns true only when the word has at least three letters and
	/// is found in the dictionary; a found word updates totals, records and labels. It does not
	/// clear growingWord, which is left to blankWord.
	/// </summary>
	public bool submitWord()
	{
		if (this.growingWord.Length >= 3)
		{
			// The lookup repeats here instead of trusting checkWord, which was skipped entirely
			// once the word held more than three wildcards.
			string text = this.WD.CheckDict(this.growingWord, this.wildcardCount);
			this.PSU.stopPop();
			base.StopCoroutine("tapToSubmit");
			// Aims the pop-ups at the final letter's block for both outcomes, so the score or
			// not-found pop appears there.
			this.lookTransform = this.blocksPlayed[this.growingWord.Length].transform.position;
			if (text != "ppp")
			{
				// A valid word in Clear or Chill withdraws the surrender offer and cancels any
				// pending one.
				if (this.thisMode == "Clear" || this.thisMode == "Chill")
				{
					this.hideSurrender();
				}
				this.guiWord.guiText.text = string.Empty;
				// Shows the dictionary's returned text in upper case, not growingWord, so the
				// label shows what CheckDict matched.
				this.guiLastWord.guiText.text = text.ToUpper();
				this.guiWordLastScore.guiText.text = this.collateralPoints + this.growingPoints * this.growingWord.Length + " pts (" + this.growingWord.Length + "x)";
				// Same formula as the preview. With 5 collateral points and letters worth 2, 1 and
				// 3, lastScore is 23.
				this.lastScore = this.collateralPoints + this.growingPoints * this.growingWord.Length;
				this.PSC.popScore(this.lastScore.ToString());
				// Base delay for the follow-up pops. highScores adds 1.7 s each time it queues the
				// high-score pop, which pushes the best-word pop later.
				this.popDelay = 1f;
				if (this.thisMode == "Clear")
				{
					if (this.lastScore > GameManager.instance.bestWordClearScore)
					{
						GameManager.instance.bestWordClearScore = this.lastScore;
						GameManager.instance.bestWordClear = text.ToUpper();
						this.guiMenuBestWordScore.guiText.text = this.lastScore + " pts";
						this.guiMenuBestWordWord.guiText.text = text.ToUpper();
						this.guiEndBestWordScore.guiText.text = this.lastScore + " pts";
						this.guiEndBestWordWord.guiText.text = text.ToUpper();
					}
					this.totalScore += this.collateralPoints + this.growingPoints * this.growingWord.Length;
					this.guiScore.guiText.text = this.totalScore.ToString() + " pts";
					// Only the points label is updated here. The percent label is set by floor's
					// recount once the blocks are destroyed, which then runs highScores again.
					this.guiEndYourScoreSmall.guiText.text = "(" + this.totalScore.ToString() + " pts)";
					this.highScores();
				}
				else if (this.thisMode == "Panic")
				{
					if (this.lastScore > GameManager.instance.bestWordPanicScore)
					{
						GameManager.instance.bestWordPanicScore = this.lastScore;
						GameManager.instance.bestWordPanic = text.ToUpper();
						this.guiMenuBestWordScore.guiText.text = this.lastScore + " pts";
						this.guiMenuBestWordWord.guiText.text = text.ToUpper();
						this.guiEndBestWordScore.guiText.text = this.lastScore + " pts";
						this.guiEndBestWordWord.guiText.text = text.ToUpper();
					}
					// Only Panic counts words, since its secondary record is the word count rather
					// than points.
					this.wordCount++;
					this.totalScore += this.collateralPoints + this.growingPoints * this.growingWord.Length;
					this.guiScore.guiText.text = this.totalScore.ToString();
					this.guiWordCount.guiText.text = this.wordCount.ToString() + " words";
					this.guiEndYourScoreScore.guiText.text = this.totalScore.ToString();
					this.guiEndYourScoreSmall.guiText.text = "(" + this.wordCount + " words)";
					this.highScores();
				}
				else if (this.thisMode == "Chill")
				{
					if (this.lastScore > GameManager.instance.bestWordChillScore)
					{
						GameManager.instance.bestWordChillScore = this.lastScore;
						GameManager.instance.bestWordChill = text.ToUpper();
						this.guiMenuBestWordScore.guiText.text = this.lastScore + " pts";
						this.guiMenuBestWordWord.guiText.text = text.ToUpper();
						this.guiEndBestWordScore.guiText.text = this.lastScore + " pts";
						this.guiEndBestWordWord.guiText.text = text.ToUpper();
					}
					this.totalScore += this.collateralPoints + this.growingPoints * this.growingWord.Length;
					this.guiScore.guiText.text = this.totalScore.ToString() + " pts";
					this.guiEndYourScoreSmall.guiText.text = "(" + this.totalScore.ToString() + " pts)";
					this.highScores();
				}
				else if (this.thisMode == "Tutorial")
				{
					// Tutorial updates only the visible totals and never calls highScores, so
					// tutorial play saves no progress or per-mode records.
					this.totalScore += this.collateralPoints + this.growingPoints * this.growingWord.Length;
					this.guiScore.guiText.text = this.totalScore.ToString() + " pts";
					this.guiEndYourScoreSmall.guiText.text = "(" + this.totalScore.ToString() + " pts)";
				}
				// The all-time best word is checked in every mode, the tutorial included, after
				// highScores has run. If that call queued a high-score pop, popDelay is 2.7 s, so
				// the best-word pop follows it instead of overlapping.
				if (this.lastScore > GameManager.instance.bestWordEverScore)
				{
					GameManager.instance.bestWordEverScore = this.lastScore;
					GameManager.instance.bestWordEver = text.ToUpper();
					this.guiEndBestWordEverScore.guiText.text = this.lastScore + " pts";
					this.guiEndBestWordEverWord.guiText.text = text.ToUpper();
					base.Invoke("startBestWord", this.popDelay);
				}
				// The records updated above can change the width of the score labels, so the
				// layout is recalculated.
				this.offsetMenus();
				return true;
			}
			// A three-letter-plus word that is not found sets the not-found pop's colorStep to 0,
			// the same value the other pops get when started. Shorter words fall through to return
			// false with no pop.
			this.PNF.colorStep = 0;
			return false;
		}
		return false;
	}

	/// <summary>
	/// Saves the running progress for the current mode into GameManager, then checks for a new
	/// record. In Clear and Chill a record needs a higher percentage, or an equal percentage with
	/// more points. In Panic it needs a higher score, or an equal score with more words. It is
	/// public so other code can rerun it after changing the percentage label.
	/// </summary>
	public void highScores()
	{
		if (this.thisMode == "Clear")
		{
			// The percentage is read back from its label, so that label must hold a bare integer
			// such as "57"; int.Parse throws on text like "57%".
			GameManager.instance.resumeClearPercent = int.Parse(this.guiPercentage.guiText.text);
			GameManager.instance.resumeClearScore = this.totalScore;
			// Example: a saved record of 57 percent with 900 points is beaten by 58 percent with
			// any score, or by 57 percent with 901 points or more, but not by 56 percent with 2000
			// points.
			if (GameManager.instance.resumeClearPercent > GameManager.instance.highPercentClear)
			{
				GameManager.instance.highPercentClear = GameManager.instance.resumeClearPercent;
				GameManager.instance.highScoreClear = GameManager.instance.resumeClearScore;
				this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
				this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
				this.guiEndHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
				this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
				this.offsetMenus();
				// Once the high-score pop has played, newHighScore stays true for the rest of the
				// scene, so later records update the labels silently.
				if (!this.newHighScore)
				{
					base.Invoke("startHighScore", this.popDelay);
					// Queues the 1.7 s gap for any pop scheduled after this one in the same
					// submission.
					this.popDelay += 1.7f;
				}
			}
			else if (GameManager.instance.resumeClearPercent == GameManager.instance.highPercentClear && GameManager.instance.resumeClearScore > GameManager.instance.highScoreClear)
			{
				GameManager.instance.highPercentClear = GameManager.instance.resumeClearPercent;
				GameManager.instance.highScoreClear = GameManager.instance.resumeClearScore;
				this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
				this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
				this.guiEndHighScoreScore.guiText.text = GameManager.instance.highPercentClear + "%";
				this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreClear + " pts)";
				this.offsetMenus();
				if (!this.newHighScore)
				{
					base.Invoke("startHighScore", this.popDelay);
					this.popDelay += 1.7f;
				}
			}
		}
		else if (this.thisMode == "Panic")
		{
			// Panic has no percentage, so only score and word count are saved.
			GameManager.instance.resumePanicScore = this.totalScore;
			GameManager.instance.resumePanicWordCount = this.wordCount;
			if (GameManager.instance.resumePanicScore > GameManager.instance.highScorePanic)
			{
				GameManager.instance.highScorePanic = GameManager.instance.resumePanicScore;
				GameManager.instance.highWordCountPanic = GameManager.instance.resumePanicWordCount;
				this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highScorePanic.ToString();
				this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highWordCountPanic + " words)";
				this.guiEndHighScoreScore.guiText.text = GameManager.instance.highScorePanic.ToString();
				this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highWordCountPanic + " words)";
				this.offsetMenus();
				if (!this.newHighScore)
				{
					base.Invoke("startHighScore", this.popDelay);
					this.popDelay += 1.7f;
				}
			}
			else if (GameManager.instance.resumePanicScore == GameManager.instance.highScorePanic && GameManager.instance.resumePanicWordCount > GameManager.instance.highWordCountPanic)
			{
				GameManager.instance.highScorePanic = GameManager.instance.resumePanicScore;
				GameManager.instance.highWordCountPanic = GameManager.instance.resumePanicWordCount;
				this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highScorePanic.ToString();
				this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highWordCountPanic + " words)";
				this.guiEndHighScoreScore.guiText.text = GameManager.instance.highScorePanic.ToString();
				this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highWordCountPanic + " words)";
				this.offsetMenus();
				if (!this.newHighScore)
				{
					base.Invoke("startHighScore", this.popDelay);
					this.popDelay += 1.7f;
				}
			}
		}
		else if (this.thisMode == "Chill")
		{
			// Same pattern as Clear, using the Chill fields in GameManager.
			GameManager.instance.resumeChillPercent = int.Parse(this.guiPercentage.guiText.text);
			GameManager.instance.resumeChillScore = this.totalScore;
			if (GameManager.instance.resumeChillPercent > GameManager.instance.highPercentChill)
			{
				GameManager.instance.highPercentChill = GameManager.instance.resumeChillPercent;
				GameManager.instance.highScoreChill = GameManager.instance.resumeChillScore;
				this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highPercentChill + "%";
				this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreChill + " pts)";
				this.guiEndHighScoreScore.guiText.text = GameManager.instance.highPercentChill + "%";
				this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreChill + " pts)";
				this.offsetMenus();
				if (!this.newHighScore)
				{
					base.Invoke("startHighScore", this.popDelay);
					this.popDelay += 1.7f;
				}
			}
			else if (GameManager.instance.resumeChillPercent == GameManager.instance.highPercentChill && GameManager.instance.resumeChillScore > GameManager.instance.highScoreChill)
			{
				GameManager.instance.highPercentChill = GameManager.instance.resumeChillPercent;
				GameManager.instance.highScoreChill = GameManager.instance.resumeChillScore;
				this.guiMenuHighScoreScore.guiText.text = GameManager.instance.highPercentChill + "%";
				this.guiMenuHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreChill + " pts)";
				this.guiEndHighScoreScore.guiText.text = GameManager.instance.highPercentChill + "%";
				this.guiEndHighScoreSmall.guiText.text = "(" + GameManager.instance.highScoreChill + " pts)";
				this.offsetMenus();
				if (!this.newHighScore)
				{
					base.Invoke("startHighScore", this.popDelay);
					this.popDelay += 1.7f;
				}
			}
		}
	}

	/// <summary>
	/// Shifts the score labels and their bracketed secondary labels horizontally by text length, so
	/// the pair sits together whatever the digit counts. The high-score pair is driven by the menu
	/// labels, and the end-screen "your score" pair by its own labels.
	/// </summary>
	public void offsetMenus()
	{
		// Offset is (main length - 1 - (small length - 6)) * 0.01. For example, "57%" (3 chars)
		// with "(1234 pts)" (10 chars) gives 3 - 1 - 4 = -2, so -0.02, and the menu score label
		// ends up at x = 0.4625.
		this.menuOffsetHigh = (float)(this.guiMenuHighScoreScore.guiText.text.Length - 1 - (this.guiMenuHighScoreSmall.guiText.text.Length - 6));
		this.menuOffsetHigh *= 0.01f;
		this.menuOffsetScore = (float)(this.guiEndYourScoreScore.guiText.text.Length - 1 - (this.guiEndYourScoreSmall.guiText.text.Length - 6));
		this.menuOffsetScore *= 0.01f;
		// Main labels of four or more characters, such as "1234", get an extra 0.015.
		if (this.guiMenuHighScoreScore.guiText.text.Length >= 4)
		{
			this.menuOffsetHigh += 0.015f;
		}
		if (this.guiEndYourScoreScore.guiText.text.Length >= 4)
		{
			this.menuOffsetScore += 0.015f;
		}
		// Panic labels show no "%", so both offsets are pulled back by 0.01. For example, "1234"
		// with "(12 words)" gives -0.01 + 0.015 - 0.01 = -0.005.
		if (this.thisMode == "Panic")
		{
			this.menuOffsetHigh -= 0.01f;
			this.menuOffsetScore -= 0.01f;
		}
		// Only the x value is computed; y and z are copied from the label's current world position
		// and written back as local position.
		this.guiMenuHighScoreScore.transform.localPosition = new Vector3(0.4825f + this.menuOffsetHigh, this.guiMenuHighScoreScore.transform.position.y, this.guiMenuHighScoreScore.transform.position.z);
		this.guiMenuHighScoreSmall.transform.localPosition = new Vector3(0.5025f + this.menuOffsetHigh, this.guiMenuHighScoreSmall.transform.position.y, this.guiMenuHighScoreSmall.transform.position.z);
		this.guiEndHighScoreScore.transform.localPosition = new Vector3(-1.5175f + this.menuOffsetHigh, this.guiEndHighScoreScore.transform.position.y, this.guiEndHighScoreScore.transform.position.z);
		this.guiEndHighScoreSmall.transform.localPosition = new Vector3(-1.4975f + this.menuOffsetHigh, this.guiEndHighScoreSmall.transform.position.y, this.guiEndHighScoreSmall.transform.position.z);
		this.guiEndYourScoreScore.transform.localPosition = new Vector3(-1.5175f + this.menuOffsetScore, this.guiEndYourScoreScore.transform.position.y, this.guiEndYourScoreScore.transform.position.z);
		this.guiEndYourScoreSmall.transform.localPosition = new Vector3(-1.4975f + this.menuOffsetScore, this.guiEndYourScoreSmall.transform.position.y, this.guiEndYourScoreSmall.transform.position.z);
	}

	/// <summary>
	/// Invoked after a delay by highScores. The guard makes sure several queued invocations from
	/// one submission start the high-score pop only once.
	/// </summary>
	private void startHighScore()
	{
		if (!this.newHighScore)
		{
			this.PHS.colorStep = 0;
		}
		this.newHighScore = true;
	}

	/// <summary>
	/// Invoked after popDelay by submitWord and starts the best-word pop by resetting its
	/// colorStep.
	/// </summary>
	private void startBestWord()
	{
		this.PBW.colorStep = 0;
	}

	/// <summary>
	/// Waits for the delay chosen in blankWord, then moves the surrender group to its local origin
	/// and starts all three of its fades, unless endGame has been set to true in the meantime.
	/// </summary>
	private IEnumerator delaySurrender()
	{
		yield return new WaitForSeconds(this.surrenderDelay);
		if (!this.endGame)
		{
			this.surrenderParent.transform.localPosition = Vector3.zero;
			this.PSGF.colorStep = 0;
			this.PSF.colorStep = 0;
			this.PSF2.colorStep = 0;
		}
		yield break;
	}

	/// <summary>
	/// Cancels every pending delaySurrender started by name and sets the three surrender fades'
	/// colorStep to 1, the value used here to stop them.
	/// </summary>
	private void stopSurrender()
	{
		base.StopCoroutine("delaySurrender");
		this.PSGF.colorStep = 1;
		this.PSF.colorStep = 1;
		this.PSF2.colorStep = 1;
	}

	/// <summary>
	/// Moves the surrender group 20 units to the left along x, away from its shown position at the
	/// local origin, and then stops its timers and fades.
	/// </summary>
	public void hideSurrender()
	{
		this.surrenderParent.transform.localPosition = new Vector3(-20f, 0f, 0f);
		this.stopSurrender();
	}

	/// <summary>
	/// Turns on the 22 end-screen and pause-menu labels, the same set hideAllGui turns off.
	/// </summary>
	public void showMenuGui()
	{
		this.guiEndBestWord.guiText.enabled = true;
		this.guiEndBestWordEver.guiText.enabled = true;
		this.guiEndBestWordEverScore.guiText.enabled = true;
		this.guiEndBestWordEverWord.guiText.enabled = true;
		this.guiEndBestWordScore.guiText.enabled = true;
		this.guiEndBestWordWord.guiText.enabled = true;
		this.guiEndContinue.guiText.enabled = true;
		this.guiEndHighScore.guiText.enabled = true;
		this.guiEndHighScoreScore.guiText.enabled = true;
		this.guiEndHighScoreSmall.guiText.enabled = true;
		this.guiEndYourScore.guiText.enabled = true;
		this.guiEndYourScoreScore.guiText.enabled = true;
		this.guiEndYourScoreSmall.guiText.enabled = true;
		this.guiMenuBestWord.guiText.enabled = true;
		this.guiMenuBestWordScore.guiText.enabled = true;
		this.guiMenuBestWordWord.guiText.enabled = true;
		this.guiMenuHighScore.guiText.enabled = true;
		this.guiMenuHighScoreScore.guiText.enabled = true;
		this.guiMenuHighScoreSmall.guiText.enabled = true;
		this.guiMenuHowtoplay.guiText.enabled = true;
		this.guiMenuResume.guiText.enabled = true;
		this.guiMenuSurrender.guiText.enabled = true;
	}

	/// <summary>
	/// Tutorial labels are shown separately; hideAllGui does not turn them back off.
	/// </summary>
	public void showTutGui()
	{
		this.guiTutContinue.guiText.enabled = true;
		this.guiTutPowers1.guiText.enabled = true;
		this.guiTutPowers2.guiText.enabled = true;
		this.guiTutPowers3.guiText.enabled = true;
		this.guiTutPowers4.guiText.enabled = true;
		this.guiTutPowers5.guiText.enabled = true;
		this.guiTutPowers6.guiText.enabled = true;
		this.guiTutPowers7.guiText.enabled = true;
		this.guiTutPowers8.guiText.enabled = true;
		this.guiTutPowers9.guiText.enabled = true;
		this.guiTutPowers10.guiText.enabled = true;
		this.guiTutPowers11.guiText.enabled = true;
	}

	/// <summary>
	/// Disables the same 22 labels that showMenuGui enables. Start calls it right after the
	/// lookups, so every scene begins with these labels hidden.
	/// </summary>
	public void hideAllGui()
	{
		this.guiEndBestWord.guiText.enabled = false;
		this.guiEndBestWordEver.guiText.enabled = false;
		this.guiEndBestWordEverScore.guiText.enabled = false;
		this.guiEndBestWordEverWord.guiText.enabled = false;
		this.guiEndBestWordScore.guiText.enabled = false;
		this.guiEndBestWordWord.guiText.enabled = false;
		this.guiEndContinue.guiText.enabled = false;
		this.guiEndHighScore.guiText.enabled = false;
		this.guiEndHighScoreScore.guiText.enabled = false;
		this.guiEndHighScoreSmall.guiText.enabled = false;
		this.guiEndYourScore.guiText.enabled = false;
		this.guiEndYourScoreScore.guiText.enabled = false;
		this.guiEndYourScoreSmall.guiText.enabled = false;
		this.guiMenuBestWord.guiText.enabled = false;
		this.guiMenuBestWordScore.guiText.enabled = false;
		this.guiMenuBestWordWord.guiText.enabled = false;
		this.guiMenuHighScore.guiText.enabled = false;
		this.guiMenuHighScoreScore.guiText.enabled = false;
		this.guiMenuHighScoreSmall.guiText.enabled = false;
		this.guiMenuHowtoplay.guiText.enabled = false;
		this.guiMenuResume.guiText.enabled = false;
		this.guiMenuSurrender.guiText.enabled = false;
	}

	/// <summary>
	/// Blocks that supplied each letter, indexed from 1 by word length. Slot 0 stays empty.
	/// </summary>
	public GameObject[] blocksPlayed = new GameObject[16];

	public bool playingWord;

	public bool isPlayable;

	public GameObject lastBlockPicked;

	/// <summary>
	/// Number of "." wildcards in the current word. Above three, dictionary checks are skipped in
	/// addLetter.
	/// </summary>
	private int wildcardCount;

	private int randomX;

	private int randomY;

	/// <summary>
	/// The word as spelled, wildcards kept as "."; its length is the score multiplier and the
	/// blocksPlayed index.
	/// </summary>
	public string growingWord;

	private string displayGrowingWord;

	/// <summary>
	/// Sum of the letter points in the current word, before the length multiplier.
	/// </summary>
	private int growingPoints;

	/// <summary>
	/// Extra points for the current word that are added once, without the multiplier.
	/// </summary>
	private int collateralPoints;

	/// <summary>
	/// Score of the most recently accepted word, compared against the best-word records.
	/// </summary>
	private int lastScore;

	/// <summary>
	/// Running total for the session. It is restored from GameManager in resume scenes and saved
	/// back by highScores.
	/// </summary>
	public int totalScore;

	/// <summary>
	/// Accepted-word count, advanced by submitWord in Panic mode only.
	/// </summary>
	public int wordCount;

	private GameObject guiWord;

	private GameObject guiLastWord;

	private GameObject guiWordScore;

	private GameObject guiWordLastScore;

	private GameObject guiScore;

	private GameObject guiPercentage;

	private GameObject guiPercentageMark;

	/// <summary>
	/// Screen position for the percent mark after a one-digit percentage, set in Start by aspect
	/// ratio.
	/// </summary>
	private Vector3 guiPercentageMarkSingle;

	private Vector3 guiPercentageMarkDouble;

	private GameObject guiWordCount;

	private float blockCount;

	private GameObject blockParent;

	/// <summary>
	/// "Clear", "Panic", "Chill" or "Tutorial" when Start matched the scene name; every mode branch
	/// in this class compares against these exact strings.
	/// </summary>
	public string thisMode;

	private GameObject guiEndBestWord;

	private GameObject guiEndBestWordEver;

	private GameObject guiEndBestWordEverScore;

	private GameObject guiEndBestWordEverWord;

	private GameObject guiEndBestWordScore;

	private GameObject guiEndBestWordWord;

	private GameObject guiEndContinue;

	private GameObject guiEndHighScore;

	private GameObject guiEndHighScoreScore;

	private GameObject guiEndHighScoreSmall;

	private GameObject guiEndYourScore;

	private GameObject guiEndYourScoreScore;

	private GameObject guiEndYourScoreSmall;

	private GameObject guiMenuBestWord;

	private GameObject guiMenuBestWordScore;

	private GameObject guiMenuBestWordWord;

	private GameObject guiMenuHighScore;

	private GameObject guiMenuHighScoreScore;

	private GameObject guiMenuHighScoreSmall;

	private GameObject guiMenuHowtoplay;

	private GameObject guiMenuResume;

	private GameObject guiMenuSurrender;

	private GameObject guiTutContinue;

	private GameObject guiTutPowers1;

	private GameObject guiTutPowers2;

	private GameObject guiTutPowers3;

	private GameObject guiTutPowers4;

	private GameObject guiTutPowers5;

	private GameObject guiTutPowers6;

	private GameObject guiTutPowers7;

	private GameObject guiTutPowers8;

	private GameObject guiTutPowers9;

	private GameObject guiTutPowers10;

	private GameObject guiTutPowers11;

	private Vector3 blockCenter;

	private GameObject lookDefault;

	/// <summary>
	/// World point the pop-ups turn to face every frame in Update.
	/// </summary>
	private Vector3 lookTransform;

	private GameObject popHighScore;

	private GameObject popBestWord;

	private GameObject popNotFound;

	private GameObject popScore;

	private GameObject popSubmit;

	private GameObject popUps;

	private popFade PHS;

	private popFade PBW;

	private popFade PNF;

	private popSubmitFade PSU;

	private popScoreFade PSC;

	private GameObject guiSurrender;

	private GameObject surrenderBg;

	private GameObject surrenderBg2;

	private popSurrenderGuiFade PSGF;

	private popSurrenderFade PSF;

	private popSurrenderFade PSF2;

	/// <summary>
	/// Wait in seconds before the surrender offer, set by blankWord to 15, 30 or 45.
	/// </summary>
	private float surrenderDelay;

	private GameObject surrenderParent;

	/// <summary>
	/// Becomes true after the first high-score pop of the scene and blocks any repeat.
	/// </summary>
	private bool newHighScore;

	/// <summary>
	/// Delay in seconds before the next queued pop. submitWord resets it to 1 and highScores adds
	/// 1.7 per queued high-score pop.
	/// </summary>
	private float popDelay;

	/// <summary>
	/// When true, a surrender offer whose delay runs out does not appear.
	/// </summary>
	public bool endGame;

	/// <summary>
	/// Horizontal shift for the high-score labels, recomputed by offsetMenus from text lengths.
	/// </summary>
	private float menuOffsetHigh;

	private float menuOffsetScore;

	private wordDict WD;

	/// <summary>
	/// Cached singleton behind the instance property. It starts null and is filled on first access.
	/// </summary>
	private static WordManager w_Instance = null;
}
