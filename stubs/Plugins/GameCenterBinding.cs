// Stand-in for the Game Center binding (a score and sign-in service), not the service: it only
// logs what the game reports.
using UnityEngine;

public static class GameCenterBinding
{
	public static void reportScore(long score, string leaderboardId)
	{
		Debug.Log("reportScore " + score + " to " + leaderboardId);
	}

	public static void reportAchievement(string achievementId, float percentComplete)
	{
		Debug.Log("reportAchievement " + achievementId + " " + percentComplete);
	}
}
