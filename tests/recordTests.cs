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
		using (play p = new play()) {
			p.start("WordsChillLoad", "playTutorial=0", "resumeChillScore=1", "resumeChillPercent=1", "saveStringChill=" + boxes(10));
			p.run("tap buttonResume", "wait 1");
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
}
