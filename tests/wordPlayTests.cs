using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Building and playing words, and the special blocks, on boards of known letters: a Load level
// resumes its mode's save (play.board, keys from BlockManager.loadLegend).
public class wordPlayTests
{
	// Whether a line of the host's board starts with this: a cell ("x y z", its letter, its tag), or
	// the count ("N blocks").
	public static bool at(string board, string cell) { return Regex.IsMatch(board, "(?m)^" + Regex.Escape(cell) + "( |$)"); }

	static string word() { return play.text("guiMain/guiWord"); }

	static int colorStep(string pop) { return GameObject.Find("cameraParent/popUps/" + pop).GetComponent<popFade>().colorStep; }

	[Fact]
	public void buildAWord()
	{
		// c-a share an edge, a-t and t-s a corner; e is out of reach; o stays a plain letter.
		using (play p = play.resumed("Chill", play.board('_', 0, "-1 8 -3 c", "0 7 -3 a", "1 6 -2 t", "2 5 -1 s", "3 0 -3 e", "-3 0 3 o"))) {
			AudioSource wordSound = GameObject.Find("AudioManager/wordSound").audio;
			p.run("tap -1 8 -3", "tap 0 7 -3");
			Assert.False(wordSound.isPlaying);
			p.run("tap 1 6 -2");
			Assert.Equal("CAT", word());
			Assert.Equal("18 pts (3x)", play.text("guiMain/guiWordScore"));
			Assert.True(wordSound.isPlaying);
			Assert.Contains(ParticleManager.blockParticles, b => b.transform.position == new Vector3(1, 6.5f, -2));
			p.run("tap 2 5 -1");
			Assert.Equal("CATS", word());
			p.run("tap 0 7 -3");
			Assert.Equal("CA", word());
			p.run("tap 3 0 -3");
			Assert.Equal("", word());
		}
	}

	[Fact]
	public void wallsAndFloorResetTheWord()
	{
		// A full board hides the walls' and the floor's centres behind blocks beside the letter
		// tapped first, so a tap aimed at the centre would grow the word.
		using (play p = play.resumed("Chill", play.board('e', 10))) {
			p.run("tap 0 4 -3", "tap walls");
			Assert.Equal("", word());
			// Once the view is turned, the first wall is out of it; another one takes the tap.
			p.run("tap -3 9 -3", "drag 300 0", "wait 3", "tap walls");
			Assert.Equal("", word());
			p.run("drag 0 -2000", "tap 0 3 -3", "tap floor");
			Assert.Equal("", word());
			Assert.True(at(p.run("board"), "490 blocks"));
		}
	}

	[Fact]
	public void playAWord()
	{
		// CAT in the front row, e and s on the a; a grey face on to the c, one edge on behind it.
		string board = play.board('_', 0, "-3 0 -3 c", "-2 0 -3 a", "-1 0 -3 t", "-2 1 -3 e", "-2 2 -3 s", "-3 1 -3 0", "-3 1 -2 0", "3 0 3 o");
		using (play p = play.resumed("Chill", board)) {
			p.run("tap -3 0 -3", "tap -2 0 -3", "tap -1 0 -3", "tap -1 0 -3");
			string first = p.run("board");
			Assert.False(at(first, "-3 0 -3 C"));
			Assert.True(at(first, "-2 0 -3 A"));
			Assert.Equal("CAT", play.text("guiMain/guiLastWord"));
			Assert.Equal("18 pts (3x)", play.text("guiMain/guiWordLastScore"));
			Assert.Equal("18 pts", play.text("guiMain/guiScore"));
			Assert.Equal("CAT", play.text("menuGui/guiMenuBestWordWord"));
			GameManager saved = GameManager.instance;
			Assert.Equal(new object[] { "CAT", 18, "CAT", 18, 18 }, new object[] { saved.bestWordChill, saved.bestWordChillScore, saved.bestWordEver, saved.bestWordEverScore, saved.highScoreChill });
			p.run("wait 1");
			Assert.NotEqual(-1, colorStep("popHighScore"));
			p.run("wait 1");
			Assert.NotEqual(-1, colorStep("popBestWord"));
			p.run("wait 1");
			string after = p.run("board");
			Assert.True(at(after, "-2 0 -3 E"));
			Assert.True(at(after, "-2 1 -3 S"));
			Assert.True(at(after, "-3 0 -2 - blockBlack"));
			Assert.True(at(after, "4 blocks"));
			foreach (Transform b in GameObject.FindWithTag("blockParent").transform) Assert.Equal(Mathf.Round(b.position.y), b.position.y);
		}
	}

	// Each special on a board of e's, tapped once to arm and again to fire; what it leaves once
	// settled: the block count and the cells that must hold a block (or, after "!", must not).
	[Theory]
	[InlineData(10, "0 4 -3 5", "472 blocks")]
	[InlineData(10, "0 4 -3 6", "477 blocks|!3 4 -3|!0 4 3")]
	[InlineData(10, "0 4 -3 7", "480 blocks|!0 9 -3|!0 0 -3")]
	[InlineData(10, "0 4 -3 3|-3 4 -3 a", "489 blocks|3 4 -3 A")]
	[InlineData(10, "0 4 -3 4|-3 4 -3 a", "489 blocks|-3 4 3 A")]
	[InlineData(10, "-2 4 -3 2", "483 blocks|-2 3 -2")]
	[InlineData(1, "0 1 -3 8", "98 blocks|3 1 3|-3 1 -3")]
	[InlineData(3, "0 0 -3 9|-3 7 -2 s", "-3 3 -2 S")]
	public void specialBlocks(int height, string cells, string expected)
	{
		string[] cell = cells.Split('|');
		string special = cell[0].Substring(0, cell[0].LastIndexOf(' '));
		using (play p = play.resumed("Chill", play.board('e', height, cell))) {
			string board = p.run("tap " + special, "tap " + special, "wait 3", "board");
			foreach (string line in expected.Split('|')) Assert.True(at(board, line.TrimStart('!')) != line.StartsWith("!"), line);
		}
	}

	[Fact]
	public void scoringWildcardsAndWordsThatDoNotCount()
	{
		// c ? t; a column letter V in line with three a's; a boom letter W (itself, an a below, an a on an
		// edge); x q z; all on greys, worth nothing.
		string board = play.board('0', 10, "-1 9 -3 c", "0 9 -3 ?", "1 9 -3 t", "3 4 -3 <", "3 5 -3 a", "3 9 -3 a", "3 0 -3 a",
			"-3 1 -3 @", "-3 0 -3 a", "-2 2 -3 a", "-3 5 -3 x", "-2 5 -3 q", "-1 5 -3 z");
		using (play p = play.resumed("Chill", board)) {
			p.run("tap 3 4 -3");
			Assert.Equal("8 pts (1x)", play.text("guiMain/guiWordScore"));
			p.run("tap 3 0 -3", "tap -3 1 -3");
			Assert.Equal("12 pts (1x)", play.text("guiMain/guiWordScore"));
			p.run("tap 3 0 -3", "tap -1 9 -3", "tap 0 9 -3");
			Assert.Equal("C_", word());
			p.run("tap 0 9 -3");
			Assert.Equal("", word());
			Assert.True(at(p.run("board"), "490 blocks"));
			p.run("tap -1 9 -3", "tap 0 9 -3", "tap 1 9 -3");
			Assert.Equal("15 pts (3x)", play.text("guiMain/guiWordScore"));
			p.run("tap 1 9 -3", "wait 2");
			Assert.Equal("CAT", play.text("guiMain/guiLastWord"));
			Assert.Equal("15 pts", play.text("guiMain/guiScore"));
			string before = p.run("board");
			p.run("tap -3 5 -3", "tap -2 5 -3", "tap -1 5 -3");
			Assert.Equal("XQZ", word());
			p.run("tap -1 5 -3");
			Assert.Equal(0, colorStep("popNotFound"));
			Assert.Equal("", word());
			Assert.Equal(before, p.run("wait 1", "board"));
		}
	}
}
