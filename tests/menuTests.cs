/*
 * Plays the title, Panic, Chill and tutorial levels through taps, drags and waits, then checks the
 * loaded level name, Time.timeScale, GUI texts, saved prefs and the menu parent's slide on x. The
 * shared probe menuAt reads 0 for an open title or pause menu, -10 when slid away in play, 20 for
 * the end screen and -20 for the tutorial's end panel, as the asserts show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The title's mode buttons, the pause menu and end screen, and the tutorial, as a player taps them.
public class menuTests
{
	/// <summary>
	/// Looked up by tag on every read, so it follows whichever level is currently loaded.
	/// </summary>
	static float menuAt { get { return GameObject.FindWithTag("menuParent").transform.localPosition.x; } }

	[Fact]
	public void firstStartOffersTheTutorialThenModesLoadTheirLevelOrSavedRun()
	{
		using (play p = new play()) {
			p.start("WordsTitle");
			// With no playTutorial saved, the first mode tap asks about the tutorial, and skipping
			// it loads the chosen mode's own level.
			Assert.Contains("guiMenuHighScore: First time playing?", p.run("tap buttonChill", "wait 1", "show"));
			Assert.Equal(0, GameManager.instance.playTutorial);
			p.run("tap buttonSkip", "wait 4");
			Assert.Equal("WordsChill", Application.loadedLevelName);
		}
		using (play p = new play()) {
			// A saved Panic score plus a board of three grey layers sends the Panic tap to its
			// Load level instead.
			p.start("WordsTitle", "playTutorial=0", "resumePanicScore=5", "saveStringPanic=" + play.board('0', 3));
			string shown = p.run("tap buttonPanic", "wait 0.2", "show");
			Assert.Contains("loadingLine1: Panic Mode", shown);
			Assert.Contains("loadingLine4: them reach the top!", shown);
			// The loading bar moves from x -8 to -6 over the next 0.9 s.
			Assert.Equal(-8f, GameObject.Find("loadingParent/loadingBarProgress").transform.localPosition.x);
			p.run("wait 0.9");
			Assert.Equal(-6f, GameObject.Find("loadingParent/loadingBarProgress").transform.localPosition.x);
			p.run("wait 2");
			Assert.Equal("WordsPanicLoad", Application.loadedLevelName);
			// The resumed run waits paused, with timeScale 0 and the menu open at x 0.
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0f, menuAt);
			p.start("WordsTitle");
			// Clear has no score to resume, so its button loads WordsClear directly.
			p.run("tap buttonClear", "wait 3");
			Assert.Equal("WordsClear", Application.loadedLevelName);
		}
	}

	[Fact]
	public void pauseResumeSurrenderAndContinueBackToTheTitle()
	{
		using (play p = new play()) {
			p.start("WordsPanic", "playTutorial=0", "resumePanicScore=7", "resumePanicWordCount=2", "bestWordPanic=ZAX", "bestWordPanicScore=50", "highScorePanic=100");
			// Panic plays at timeScale 1.5; the pause tap keeps that while the menu slides in, and
			// it reaches 0 only a second later.
			p.run("tap pauseButton", "wait 0.1");
			Assert.Equal(1.5f, Time.timeScale);
			Assert.Contains("guiMenuBestWordWord: ZAX", p.run("wait 1", "show"));
			Assert.Equal(0f, Time.timeScale);
			p.run("tap buttonResume");
			Assert.Equal(1.5f, Time.timeScale);
			p.run("wait 1");
			Assert.Equal(-10f, menuAt);
			// Surrender from the pause menu brings the end screen to x 20, and a later pause tap
			// leaves it there.
			Assert.Contains("guiEndContinue: Continue", p.run("tap pauseButton", "wait 1", "tap buttonSurrender", "wait 1", "show"));
			Assert.Equal(20f, menuAt);
			p.run("tap pauseButton", "wait 1");
			Assert.Equal(20f, menuAt);
			// Continue resets the resume score and word count to 0 and the best word to NONE,
			// while the high score of 100 stays, since the run had only 7.
			string shown = p.run("tap buttonContinue", "wait 0.5", "show");
			Assert.Contains("loadingLine1: Play ", shown);
			Assert.Contains("loading: Loading...", shown);
			Assert.Equal(0, PlayerPrefs.GetInt("resumePanicScore"));
			Assert.Equal(0, PlayerPrefs.GetInt("resumePanicWordCount"));
			Assert.Equal("NONE", PlayerPrefs.GetString("bestWordPanic"));
			Assert.Equal(100, PlayerPrefs.GetInt("highScorePanic"));
			p.run("wait 4");
			Assert.Equal("WordsTitle", Application.loadedLevelName);
		}
		// Near the end of a Chill run the surrender offer comes up; its button ends the game.
		using (play p = play.resumed("Chill", play.board('_', 0, "-1 0 -3 b", "0 0 -3 o", "1 0 -3 x", "3 0 3 0", "3 0 2 0"), "playTutorial=0", "resumeChillScore=1", "resumeChillPercent=95")) {
			// Plays BOX with its last letter tapped twice, then waits for the surrender offer to
			// slide to x 0.
			p.run("tap -1 0 -3", "tap 0 0 -3", "tap 1 0 -3", "tap 1 0 -3", "wait 11.5");
			Assert.Equal(0f, GameObject.Find("cameraParent/surrenderParent").transform.localPosition.x);
			p.run("tap surrenderYes", "wait 1");
			Assert.Equal(20f, menuAt);
			// Once surrendered, the pause button's collider is off, so taps no longer reach it.
			Assert.False(GameObject.Find("pauseButton").collider.enabled);
		}
	}

	// The tutorial board's words in order (README), each tapped with its last letter twice.
	static readonly string[][] lessons = {
		new string[] { "-2 6 -3", "-1 6 -3", "0 6 -3" }, new string[] { "0 2 -3", "1 3 -3", "2 4 -3" },
		new string[] { "-3 9 -3", "-2 9 -3", "-1 9 -3", "0 9 -3", "1 9 -3", "2 9 -3" },
		new string[] { "-2 3 -3", "-2 2 -3", "-2 1 -3", "-1 1 -3", "0 1 -3", "1 1 -3" },
		new string[] { "0 7 -2", "0 6 -2", "0 5 -2" }, new string[] { "-2 7 -2", "-2 6 -2", "-2 5 -2" },
		new string[] { "2 5 -2", "2 4 -2", "2 3 -2" }, new string[] { "2 1 -2" }
	};

	[Fact]
	public void tutorialTextsFollowThePercentToTheEndPanelThenTheChosenMode()
	{
		using (play p = new play()) {
			p.start("WordsTitle");
			// With no playTutorial saved, the Panic tap offers the tutorial first, and
			// buttonTutorial loads WordsTutorial in Panic's place.
			p.run("tap buttonPanic", "wait 1", "tap buttonTutorial", "wait 4");
			Assert.Equal("WordsTutorial", Application.loadedLevelName);
			Transform rig = GameObject.Find("cameraParent").transform;
			string texts = "";
			for (int step = 0; step < lessons.Length; step++) {
				string[] word = lessons[step];
				texts += play.text("menuGui/guiTutorial1") + "|" + play.text("menuGui/guiTutorial5") + "|";
				// The first two lessons hold the view still: a drag leaves the rig's y at 0.
				if (step < 2) {
					p.run("drag 100 0", "wait 1");
					Assert.Equal(0f, rig.eulerAngles.y);
					// A finger that moves a pixel before it lifts still takes the first letter.
					p.nudge(word[0]);
					Assert.Equal("B", play.text("guiMain/guiWord"));
				}
				// Steps 0 and 1 already took their first letter with the nudge, so it is skipped
				// here; the extra tap on the last letter plays the word, then 5 s pass for the
				// next lesson.
				foreach (string cell in word.Skip(step < 2 ? 1 : 0)) p.run("tap " + cell);
				p.run("tap " + word[word.Length - 1], "wait 5");
			}
			Assert.Equal("Tap letters in sequence to find|\"BOX\"|Words destroy adjacent|\"BOX\"|Rotate the board by swiping.|\"LETTER\"|"
				+ "Words can also be played around|\"LETTER\"|Letters can be played as long|\"BOX\"|Play special letters to destroy|\"BOX\"|"
				+ "Use wildcards to make words.|\"BOX\"|Powerups can help in different|\"BOOM\"|", texts);
			Assert.Equal("29", play.text("guiMain/guiPercentage"));
			// After the last lesson, the tutorial's end panel sits at x -20 and turning by drag
			// works again.
			Assert.Equal(-20f, menuAt);
			Assert.Contains("guiTutContinue: Continue", p.run("show"));
			p.run("drag 100 0");
			Assert.NotEqual(0f, rig.eulerAngles.y);
			// buttonPlay goes on to the mode tapped on the title, here Panic.
			p.run("tap buttonPlay", "wait 3");
			Assert.Equal("WordsPanic", Application.loadedLevelName);
		}
	}
}
