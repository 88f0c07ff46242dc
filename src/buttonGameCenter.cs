using UnityEngine;

/// <summary>
/// Shows the all-time leaderboard, first asking the player to sign in when needed.
/// </summary>
public class buttonGameCenter : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTouchStart() {

	}
	
	public void OnTouchEnd() {
	
		//attempt Game Center login
		if (!GameCenterBinding.isPlayerAuthenticated()) {
        	// Sign-in does not finish before the next call, so on a first tap the board may not
        	// show.
        	GameCenterBinding.authenticateLocalPlayer();
    	}	
		
		// attempt ot show leaderbords
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);

	}
	
	void OnTouchDrag() {

	}
}
