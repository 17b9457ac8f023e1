/*
 * Hands achievements and the leaderboard to Social; each report logs whether Social answered with
 * success, and the Show methods open Social's own screens.
 */
using UnityEngine;

/// <summary>
/// Achievements and the leaderboard, handed to Social.
/// </summary>
public class PlayServicesManager
{
	const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

	public static void UnlockAchievement(string achievementId)
	{
		// Progress 100.0 reports the achievement as fully complete.
		Social.ReportProgress(achievementId, 100.0, (bool success) => {
			Debug.Log("Achievement " + achievementId + " unlocked: " + success);
		});
	}

	public static void SubmitScore(int score)
	{
		Social.ReportScore(score, LEADERBOARD_ID, (bool success) => {
			Debug.Log("Score " + score + " submitted: " + success);
		});
	}

	public static void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}

	public static void ShowAchievement()
	{
		Social.ShowAchievementsUI();
	}
}
