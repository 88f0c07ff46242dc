/*
 * Drives the title and a Chill level through taps and waits to check the sound and music toggles,
 * the leaderboard reports and the achievement badge queue. Each toggle's state is read back from
 * AudioListener.volume, MusicManager's audio source and the atlas tile its button mesh shows.
 */
using UnityEngine;
using Xunit;

// The sound and music buttons, the leaderboard button and the achievement badge.
public class extrasTests
{
	// The tile an icon shows, in eighths of the atlas: the u of its mesh's first uv.
	static float icon(string path) { return GameObject.Find(path).GetComponent<MeshFilter>().mesh.uv[0].x * 8; }

	/// <summary>
	/// Packs four facts into one string so that each step needs one comparison: the listener
	/// volume, whether MusicManager's source plays, then the sound and music button tiles.
	/// </summary>
	static string state()
	{
		return AudioListener.volume + " " + GameObject.Find("MusicManager").audio.isPlaying + " " + icon("blockSound/block") + " " + icon("blockMusic/block");
	}

	// Sound on shows tile 5, off 7; music on 4, off 6.
	[Fact]
	public void soundAndMusicButtonsToggleAndKeepTheirStateAcrossARestart()
	{
		using (play p = new play()) {
			p.start("WordsTitle", "playTutorial=0", "soundOn=1", "musicOn=1");
			Assert.Equal("1 True 5 4", state());
			p.run("tap blockSound");
			Assert.Equal("0 False 7 6", state());
			p.run("tap blockSound");
			// Sound coming back on restores the volume but leaves music off, as the first tap had
			// stopped it too.
			Assert.Equal("1 False 5 6", state());
			p.run("tap blockMusic");
			Assert.Equal("1 True 5 4", state());
			p.run("tap blockMusic");
			Assert.Equal("1 False 5 6", state());
			// Restarting the title reads the saved state back, so music is still off after the
			// restart.
			p.start("WordsTitle");
			p.run("wait 0.1");
			Assert.Equal("1 False 5 6", state());
			p.run("tap blockSound");
			// The sound-off tap is made on the title and checked in a Chill level, so the state
			// carries across levels.
			p.start("WordsChill");
			p.run("wait 0.1");
			Assert.Equal("0 False 7 6", state());
		}
	}

	[Fact]
	public void leaderboardButtonShowsTheScoresReportedAtTheStart()
	{
		using (play p = new play()) {
			p.start("WordsTitle", "playTutorial=0", "highScorePanic=321", "highWordCountPanic=12", "highPercentChill=40", "highScoreChill=250");
			p.run("show");
			string shown = p.run("tap blockGameCenter", "show");
			Assert.True(GameCenterBinding.isPlayerAuthenticated());
			Assert.Contains("GameCenter: leaderboards (AllTime)", shown);
			Assert.Contains("GameCenter: LB_PANICSCORE 321", shown);
			Assert.Contains("GameCenter: LB_PANICWORDS 12", shown);
			// Percent 40 with 250 points reports 40002, which fits the same pattern as 85 with
			// 1234 giving 85012: the percent times 1000 plus the whole hundreds of points.
			Assert.Contains("GameCenter: LB_CHILLPERCENT 40002", shown);
		}
	}

	[Fact]
	public void achievementBadgesShowTheirNamesFiveSecondsEachInTurn()
	{
		using (play p = new play()) {
			p.start("WordsChill");
			achieve badge = GameObject.Find("achieve").GetComponent<achieve>();
			badge.showAchievement(1);
			badge.showAchievement(14);
			Assert.Contains("achievementText: The Boomer", p.run("wait 0.1", "show"));
			Assert.Equal(1.435f, badge.transform.position.y);
			Assert.Equal(0f, icon("achieve/achievementBadge"), 3);
			// Queued badges show one after another, so the second name has replaced the first 3.5
			// s in.
			Assert.Contains("achievementText: The Perfectionist", p.run("wait 3.4", "show"));
			Assert.Equal(3 * 0.06347656f * 8, icon("achieve/achievementBadge"), 3);
			Assert.DoesNotContain("achievementText", p.run("wait 3.4", "show"));
			// With the queue empty, the badge is back at y 1.7, up from the 1.435 it sat at while
			// shown.
			Assert.Equal(1.7f, badge.transform.position.y);
		}
	}
}
