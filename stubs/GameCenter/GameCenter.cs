// Stand-in for the Game Center plug-in (sign-in and leaderboards): no server, a local player who
// signs in at once, and the last score reported to each leaderboard kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope { AllTime }

public static class GameCenterManager
{
	public static event Action playerAuthenticated;

	internal static void raise()
	{
		if (playerAuthenticated != null) playerAuthenticated();
	}
}

public static class GameCenterBinding
{
	static bool authenticated;
	static Dictionary<string, long> scores = new Dictionary<string, long>();

	public static bool isGameCenterAvailable() { return true; }

	public static bool isPlayerAuthenticated() { return authenticated; }

	public static void authenticateLocalPlayer()
	{
		authenticated = true;
		Debug.Log("GameCenter: local player signed in");
		GameCenterManager.raise();
	}

	public static void reportScore(long score, string leaderboardId)
	{
		scores[leaderboardId] = score;
		Debug.Log("GameCenter: reported " + score + " to " + leaderboardId);
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		Debug.Log("GameCenter: leaderboards (" + timeScope + ")");
		foreach (KeyValuePair<string, long> kv in scores) Debug.Log("GameCenter: " + kv.Key + " " + kv.Value);
	}
}
