using UnityEngine;
using Xunit;

// The example's levels: the title's start, a tap reaching a block, a drag turning the view.
public class levelTests
{
	[Fact]
	public void titleSpawnsManagersAndReportsTheSavedBests()
	{
		using (play p = new play()) {
			p.start("WordsTitle", "bestWordEverScore=45", "highPercentClear=85", "highScoreClear=1234", "highScorePanic=900");
			string shown = p.run("show");
			Assert.NotNull(GameObject.Find("GameManager").GetComponent<GameManager>());
			Assert.NotNull(GameObject.Find("AudioManager").GetComponent<AudioManager>());
			Assert.Contains("reported 45 to LB_BESTWORDEVER", shown);
			Assert.Contains("reported 85012 to LB_CLEARPERCENT", shown);
			Assert.Contains("reported 900 to LB_PANICSCORE", shown);
		}
	}

	[Fact]
	public void tapOnABlockReachesItThroughTheTouchManager()
	{
		using (play p = play.resumed("Chill", play.board('e', 10, "0 9 -3 b"), "resumeChillScore=1")) {
			p.run("tap 0 9 -3");
			Assert.Equal("B", play.text("guiMain/guiWord"));
			// A finger that moves a pixel before it lifts still taps, before any drag as after one
			// that ended elsewhere.
			p.run("tap walls", "drag 1 0");
			Assert.Equal("E", play.text("guiMain/guiWord"));
			p.run("tap walls", "drag 300 0", "wait 3", "drag 1 0");
			Assert.Equal("E", play.text("guiMain/guiWord"));
		}
	}

	[Fact]
	public void dragTurnsTheViewAndHoldsTheTilt()
	{
		using (play p = new play()) {
			// On the title a drag that starts on a mode button takes its highlight off and loads nothing.
			p.start("WordsTitle");
			titleButtons panic = GameObject.Find("buttonPanic").GetComponent<titleButtons>();
			p.run("drag 100 0", "wait 1");
			Assert.Same(panic.blockMaterial, GameObject.Find("buttonPanic/block").renderer.sharedMaterial);
			Assert.Equal("WordsTitle", Application.loadedLevelName);

			p.start("WordsChill");
			Transform rig = GameObject.Find("cameraParent").transform;
			p.run("wait 3", "drag 100 0");
			float turned = rig.eulerAngles.y;
			Assert.InRange(turned, 1f, 359f);
			p.run("wait 1");
			Assert.NotEqual(turned, rig.eulerAngles.y);
			p.run("drag 0 2000");
			Assert.Equal(353f, rig.eulerAngles.x, 2);
			p.run("drag 0 -2000");
			Assert.Equal(30f, rig.eulerAngles.x, 2);
		}
	}
}
