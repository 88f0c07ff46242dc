using UnityEngine;
using Xunit;

// Save and resume, and the records: best words and high scores, their ranking, labels and pop-ups.
public class recordTests
{
	// A grey board of that height with BOX on its top front row, and the same BOX one row below.
	static string boxes(int height)
	{
		int y = height - 1;
		return play.board('0', height, "-1 " + y + " -3 b", "0 " + y + " -3 o", "1 " + y + " -3 x", "-1 " + (y - 1) + " -3 b", "0 " + (y - 1) + " -3 o", "1 " + (y - 1) + " -3 x");
	}

	// Resumes the game and plays BOX at row y (the last letter tapped twice), then waits.
	static void box(play p, int y, float wait)
	{
		p.run("tap -1 " + y + " -3", "tap 0 " + y + " -3", "tap 1 " + y + " -3", "tap 1 " + y + " -3", "wait " + wait);
	}

	static GameManager saved { get { return GameManager.instance; } }

	[Fact]
	public void resumedChillRunHasTheSameBoardScoreAndPercent()
	{
		using (play p = play.resumed("Chill", boxes(10), "playTutorial=0", "resumeChillScore=1", "resumeChillPercent=1")) {
			box(p, 9, 10);
			string board = p.run("board"), percent = play.text("guiMain/guiPercentage");
			Assert.Equal("40 pts", play.text("guiMain/guiScore"));
			Assert.NotEqual("1", percent);
			p.start("WordsTitle");
			p.run("tap buttonChill", "wait 4");
			Assert.Equal("WordsChillLoad", Application.loadedLevelName);
			Assert.Equal(board, p.run("board"));
			Assert.Equal("40 pts", play.text("guiMain/guiScore"));
			Assert.Equal(percent, play.text("guiMain/guiPercentage"));
			Assert.Equal(0f, GameObject.FindWithTag("menuParent").transform.localPosition.x);
			Assert.Contains("guiMenuResume: Resume", p.run("show"));
		}
	}

	// Runs that many seconds of frames; returns how often each pop-up started (colorStep to 0).
	static int[] pops(play p, float seconds, params string[] names)
	{
		int[] started = new int[names.Length], last = new int[names.Length];
		for (int f = 0; f < seconds * 30; f++) {
			p.run("wait 0.034");
			for (int i = 0; i < names.Length; i++) {
				int step = GameObject.Find("cameraParent/popUps/" + names[i]).GetComponent<popFade>().colorStep;
				if (step == 0 && last[i] != 0) started[i]++;
				last[i] = step;
			}
		}
		return started;
	}

	[Fact]
	public void winningChillWordSetsTheRecordsWithOnePopUpEachAndTheyOutliveTheRun()
	{
		using (play p = play.resumed("Chill", play.board('_', 0, "-1 0 -3 b", "0 0 -3 o", "1 0 -3 x"), "playTutorial=0", "resumeChillScore=1", "resumeChillPercent=99",
				"highPercentChill=99", "highScoreChill=30", "bestWordChill=OX", "bestWordChillScore=20", "bestWordEver=OX", "bestWordEverScore=20")) {
			box(p, 0, 0);
			Assert.Equal(new int[] { 1, 1 }, pops(p, 8, "popHighScore", "popBestWord"));
			string shown = p.run("show");
			foreach (string label in new string[] { "guiEndYourScore: You Did It!", "guiEndHighScoreScore: 100%", "guiEndHighScoreSmall: (40 pts)", "guiEndBestWordWord: BOX", "guiEndBestWordEverWord: BOX" })
				Assert.Contains(label, shown);
			p.run("tap buttonContinue", "wait 4");
			p.start("WordsTitle");
			p.run("tap buttonChill", "wait 4");
			Assert.Equal("WordsChill", Application.loadedLevelName);
			Assert.Equal("100%", play.text("menuGui/guiMenuHighScoreScore"));
			Assert.Equal("(40 pts)", play.text("menuGui/guiEndHighScoreSmall"));
			Assert.Equal("NONE", play.text("menuGui/guiMenuBestWordWord"));
			Assert.Equal("BOX", play.text("menuGui/guiEndBestWordEverWord"));
		}
	}

	// Clear and Chill rank by percent, then points; Panic by score, then words.
	[Fact]
	public void recordsRankByPercentThenPointsAndPanicByScoreThenWords()
	{
		using (play p = play.resumed("Clear", boxes(9), "playTutorial=0", "resumeClearScore=1", "resumeClearPercent=10", "highPercentClear=13", "highScoreClear=1000")) {
			box(p, 8, 5);
			Assert.Equal("13", play.text("guiMain/guiPercentage"));
			Assert.Equal(1000, saved.highScoreClear);
			box(p, 7, 5);
			Assert.Equal(79, saved.highScoreClear);
			Assert.Equal(play.text("guiMain/guiPercentage"), saved.highPercentClear.ToString());
		}
		foreach (string words in new string[] { "5", "1" }) {
			using (play p = play.resumed("Panic", boxes(4), "playTutorial=0", "resumePanicScore=" + (words == "5" ? 9 : 10), "resumePanicWordCount=" + words, "highScorePanic=49", "highWordCountPanic=1")) {
				box(p, 3, 1);
				Assert.Equal(words == "5" ? 1 : 2, saved.highWordCountPanic);
				Assert.Equal(49, saved.highScorePanic);
			}
		}
	}
}
