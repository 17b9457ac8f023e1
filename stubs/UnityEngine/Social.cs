// Stand-in for the Unity engine's social API, which is not rebuilt here: every call is handed to
// Social.Active, the platform that the game activates.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}

		public static void LoadAchievements(System.Action<IAchievement[]> callback)
		{
			Active.LoadAchievements(callback);
		}

		public static void ReportProgress(string achievementID, double progress, System.Action<bool> callback)
		{
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, System.Action<bool> callback)
		{
			Active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI()
		{
			Active.ShowAchievementsUI();
		}

		public static void ShowLeaderboardUI()
		{
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadAchievements(System.Action<IAchievement[]> callback);
		void ReportProgress(string achievementID, double progress, System.Action<bool> callback);
		void ReportScore(long score, string board, System.Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}

	public interface ILocalUser
	{
		void Authenticate(System.Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// Only so that the game's using compiles; Game Center is not used on Android.
	public class GameCenterPlatform
	{
	}
}
