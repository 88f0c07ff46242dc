using UnityEngine;
using Xunit;

// The three modes from their Load levels, on boards of known letters: Clear and Panic fill the
// grid up, Chill offers a surrender near the end, and a cleared board wins.
public class modeTests
{
	// A full board of greys but for two cells on top at the back, with CAT in the front row.
	static readonly string fullBoard = play.board('0', 10, "-1 4 -3 c", "0 4 -3 a", "1 4 -3 t", "3 9 3 _", "2 9 3 _");

	static play playCat(string mode, string board, params string[] prefs)
	{
		play p = play.resumed(mode, board, prefs);
		p.run("tap -1 4 -3", "tap 0 4 -3", "tap 1 4 -3", "tap 1 4 -3");
		return p;
	}

	static float menu() { return GameObject.FindWithTag("menuParent").transform.localPosition.x; }

	// Every block wears the given material: the grey of the end of a round.
	static void greyed(Material grey)
	{
		foreach (Transform b in GameObject.FindWithTag("blockParent").transform) Assert.Same(grey, b.renderer.sharedMaterial);
	}

	[Fact]
	public void clearModeFillsTheLowestColumnsUntilTheGridIsFull()
	{
		using (play p = playCat("Clear", fullBoard)) {
			topLine line = GameObject.Find("topLine").GetComponent<topLine>();
			Assert.NotEqual(-1, line.scaleStep);
			Assert.Equal(1f, line.colorRampWait);
			string one = p.run("wait 4", "board");
			Assert.True(wordPlayTests.at(one, "3 9 3"));
			Assert.False(wordPlayTests.at(one, "2 9 3"));
			Assert.True(wordPlayTests.at(p.run("wait 2.5", "board"), "2 9 3"));
			Assert.Equal(20f, menu());
			greyed(GameObject.Find("ClearManager").GetComponent<ClearManager>().blockPause);
		}
	}

	[Fact]
	public void panicModeDropsFasterAsWordsArePlayedAndEndsWhenFull()
	{
		// With 49 words played, the CAT makes 50: a block every second instead of two.
		using (play p = playCat("Panic", fullBoard, "resumePanicWordCount=49")) {
			Assert.Equal(1.5f, Time.timeScale);
			Assert.Equal("18", play.text("guiMain/guiScore"));
			Assert.Equal("50 words", play.text("guiMain/guiWordCount"));
			Assert.Equal("", play.text("guiMain/guiPercentage"));
			string full = p.run("wait 3.8", "board");
			Assert.True(wordPlayTests.at(full, "3 9 3") && wordPlayTests.at(full, "2 9 3"));
			Assert.Equal(20f, menu());
			greyed(GameObject.Find("PanicManager").GetComponent<PanicManager>().blockPause);
		}
	}

	[Fact]
	public void chillModeOffersSurrenderAndAWordWithdrawsIt()
	{
		// At 95% the offer comes 15 s after a word is let go; CAT sits above the offer's button.
		string board = play.board('0', 10, "-1 8 -3 c", "0 8 -3 a", "1 8 -3 t", "0 4 -3 e");
		using (play p = play.resumed("Chill", board, "resumeChillPercent=95")) {
			Transform offer = GameObject.Find("cameraParent/surrenderParent").transform;
			p.run("tap -1 8 -3", "tap 3 0 -3", "wait 10.5");
			Assert.Equal(0f, offer.localPosition.x);
			p.run("tap -1 8 -3", "tap 0 8 -3", "tap 1 8 -3", "tap 1 8 -3");
			Assert.Equal(-20f, offer.localPosition.x);
			Assert.True(wordPlayTests.at(p.run("wait 3", "board"), "476 blocks"));
			Assert.Equal("4", play.text("guiMain/guiPercentage"));
			p.run("tap 0 4 -3");
			Assert.Equal("E", play.text("guiMain/guiWord"));
			Assert.Equal(-10f, menu());
		}
	}

	// The percent is the cleared share of 490 plus one (held under 100); a board cleared down to
	// one block is 100, "You Did It!", the fireworks and the end screen.
	[Theory]
	[InlineData("Clear")]
	[InlineData("Chill")]
	public void percentFollowsTheClearedShareAndAClearedBoardWins(string mode)
	{
		// Five layers less the CAT in the top row and its 8 grey neighbours: 234 of 490 left, 52%
		// cleared.
		using (play p = playCat(mode, play.board('0', 5, "-1 4 -3 c", "0 4 -3 a", "1 4 -3 t"))) {
			p.run("wait 2.5");
			Assert.Equal("53", play.text("guiMain/guiPercentage"));
		}
		using (play p = playCat(mode, play.board('_', 0, "-1 4 -3 c", "0 4 -3 a", "1 4 -3 t", "3 0 3 0"))) {
			p.run("wait 2");
			Assert.Equal("100", play.text("guiMain/guiPercentage"));
			Assert.Equal("You Did It!", play.text("menuGui/guiEndYourScore"));
			Assert.True(GameObject.Find("fireWorks").transform.Find("firework").GetComponent<ParticleEmitter>().emit);
			Assert.Equal(20f, menu());
		}
	}
}
