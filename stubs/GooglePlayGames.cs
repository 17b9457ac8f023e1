// Stand-in for the Google Play Games plugin (sign-in, achievements, leaderboards): the service is not
// reached. GPGSocial signs a local player in, keeps the achievements reported and the scores posted,
// and logs what its screens would show.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;

		public static void Activate()
		{
			Debug.Log("PlayGamesPlatform: activated");
		}
	}

	public class GPGSocial : ISocialPlatform, ILocalUser
	{
		List<IAchievement> achievements = new List<IAchievement>();
		List<string> scores = new List<string>();

		class Achievement : IAchievement
		{
			public string id { get; set; }
		}

		public ILocalUser localUser
		{
			get { return this; }
		}

		public void Authenticate(System.Action<bool> callback)
		{
			Debug.Log("GPGSocial: local player signed in");
			callback(true);
		}

		public void LoadAchievements(System.Action<IAchievement[]> callback)
		{
			callback(achievements.ToArray());
		}

		public void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
		{
			if (progress >= 100 && !achievements.Exists(a => a.id == achievementID)) achievements.Add(new Achievement { id = achievementID });
			callback(true);
		}

		public void ReportScore(long score, string board, System.Action<bool> callback)
		{
			scores.Add(board + " " + score);
			callback(true);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("GPGSocial: achievements screen: " + string.Join(", ", achievements.ConvertAll(a => a.id)));
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("GPGSocial: leaderboard screen: " + string.Join(", ", scores));
		}
	}
}
