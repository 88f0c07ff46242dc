using UnityEngine;

/// <summary>
/// Posts the saved bests to the leaderboards once the local player is signed in, or moves the
/// leaderboard button if Game Center is missing.
/// </summary>
public class GameCenterMain : MonoBehaviour
{

	private int clearPercent;
	private int chillPercent;
	
	void Start()
	{
		if (GameCenterBinding.isGameCenterAvailable())
		{
			if (!GameCenterBinding.isPlayerAuthenticated())
			{
				GameCenterBinding.authenticateLocalPlayer();
			}
			
			// Sign-in can finish without blocking, so if the player is not signed in yet, the
			// reports wait for the playerAuthenticated event.
			if (GameCenterBinding.isPlayerAuthenticated())
			{
				playerAuthenticated();
			}
			else
			{
				GameCenterManager.playerAuthenticated += playerAuthenticated;
			}
		}
		else
		{
			GameObject blockGameCenter = GameObject.Find("blockGameCenter");
			// Without Game Center, the leaderboard button is moved to (-1, 1.5, 0).
			blockGameCenter.transform.position = new Vector3(-1f, 1.5f, 0f);
		}
		
	}
	
	// good practice to unsubscribe from events you've subscribed to
	void OnDisable()
	{
		GameCenterManager.playerAuthenticated -= playerAuthenticated;
	}
	
	private void playerAuthenticated()
	{
		// Packs the percentage and the score into one leaderboard value, with the percentage
		// dominant and the score breaking ties. highPercentClear is a whole percent from 0 to 100,
		// so 85 and 1234 give floor(85000 + 12.34) = 85012, and a score below 100000 never
		// outweighs one percent.
		clearPercent = Mathf.FloorToInt((GameManager.instance.highPercentClear * 1000) + (GameManager.instance.highScoreClear * 0.01f));
		chillPercent = Mathf.FloorToInt((GameManager.instance.highPercentChill * 1000) + (GameManager.instance.highScoreChill * 0.01f));
		
		GameCenterBinding.reportScore(GameManager.instance.bestWordEverScore, "LB_BESTWORDEVER");
		GameCenterBinding.reportScore(clearPercent, "LB_CLEARPERCENT");
		GameCenterBinding.reportScore(GameManager.instance.highScoreClear, "LB_CLEARSCORE");
		GameCenterBinding.reportScore(GameManager.instance.highScorePanic, "LB_PANICSCORE");
		GameCenterBinding.reportScore(GameManager.instance.highWordCountPanic, "LB_PANICWORDS");
		GameCenterBinding.reportScore(chillPercent, "LB_CHILLPERCENT");
		GameCenterBinding.reportScore(GameManager.instance.highScoreChill, "LB_CHILLSCORE");
	}

}
