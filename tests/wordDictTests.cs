/*
 * Starts a wordDict or GameManager inside a registered level and checks it after one engine frame.
 * The dictionary test looks up exact words, misses and '.' wildcard patterns. The save test writes
 * fields through SaveGame to a prefs file and reads them back in a second GameManager started over
 * the same path. Parallel runs are disabled because the engine and its prefs path are shared
 * state.
 */
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// wordDict on a GameObject, started by the engine stand-in, over the SOWPODS list.
public class wordDictTests
{
	static wordDict started()
	{
		wordDict dict = null;
		Engine.RegisterLevel("dictTest", () => { dict = new GameObject("WordManager").AddComponent<wordDict>(); });
		Engine.Start("dictTest");
		// One frame lets the engine run the new component's start-up before the test uses it.
		Engine.Frame(0.02f);
		return dict;
	}

	[Fact]
	public void checkDictFindsWordsMissesAndWildcards()
	{
		wordDict dict = started();
		Assert.Equal("LETTER", dict.CheckDict("LETTER", 0));
		// A miss returns "ppp", not null or an empty string.
		Assert.Equal("ppp", dict.CheckDict("BXQ", 0));
		Assert.Equal("BOX", dict.CheckDict("B.X", 1));
		Assert.Matches("^B..$", dict.CheckDict("B..", 2));
		Assert.Matches("^L..T.R$", dict.CheckDict("L..T.R", 3));
		Assert.Matches("^L....R$", dict.CheckDict("L....R", 4));
		Assert.Equal("ppp", dict.CheckDict("Q.....Q", 5));
		Assert.Equal("ppp", dict.CheckDict("QQ.", 1));
	}
}

// GameManager's save through PlayerPrefs, read back by a fresh start.
public class gameManagerSaveTests
{
	static GameManager startWithPrefs(string path)
	{
		Engine.PlayerPrefsPath = path;
		GameManager manager = null;
		Engine.RegisterLevel("saveTest", () => { manager = new GameObject("GameManager").AddComponent<GameManager>(); });
		Engine.Start("saveTest");
		Engine.Frame(0.02f);
		return manager;
	}

	[Fact]
	public void firstStartGetsDefaultsAndASaveSurvivesARestart()
	{
		string path = Path.GetTempFileName();
		// Deleting the file means the first start finds no saved prefs and loads the defaults.
		File.Delete(path);
		GameManager first = startWithPrefs(path);
		Assert.Equal(1, first.playTutorial);
		Assert.Equal("NONE", first.bestWordEver);
		Assert.Equal("NONE", first.bestWordChill);

		first.playTutorial = 0;
		first.bestWordEver = "QUIZ";
		first.bestWordEverScore = 88;
		first.highScorePanic = 1234;
		// Only the first character changes and the length stays the same, so the reload should
		// start with "A_".
		first.saveStringChill = "A" + first.saveStringChill.Substring(1);
		first.SaveGame();

		GameManager second = startWithPrefs(path);
		Assert.NotSame(first, second);
		Assert.Equal(0, second.playTutorial);
		Assert.Equal("QUIZ", second.bestWordEver);
		Assert.Equal(88, second.bestWordEverScore);
		Assert.Equal(1234, second.highScorePanic);
		Assert.StartsWith("A_", second.saveStringChill);
		File.Delete(path);
	}
}
