/*
 * On touch release, asks Game Center to authenticate the local player if needed, then opens the
 * all-time leaderboard view.
 */
using UnityEngine;

public class GameCenterLeaderboards : MonoBehaviour
{
	
	void Start()
	{
	}
	
	private void OnTouchStart()
	{
	}
	
	private void OnTouchEnd()
	{
		if (!GameCenterBinding.isPlayerAuthenticated())
		{
			GameCenterBinding.authenticateLocalPlayer();
		}
		
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
	}
	
	private void OnTouchDrag()
	{
	}
}
