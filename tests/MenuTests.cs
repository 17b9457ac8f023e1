/*
 * Drives the game from boot to the menu and checks the order of the log, the screen listing and
 * the button positions. It also covers sign-in with and without a saved login, reported scores and
 * achievements, starting play, the back key, ads on resume, and the Wait scene's delayed return to
 * the menu. Each test begins from reset statics, so a test that needs saved state sets it before
 * Start.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void BootShowsTheMenuAndKeepsGameState()
	{
		Start("wait 2");
		string screen = Run("screen");
		// InOrder only requires each string to appear after the end of the previous one, so other
		// log lines may fall between them. Reordering these startup steps in the game would fail
		// the test.
		InOrder(Log(), "Scene Splash loaded at 0.02 s", "PlayGamesPlatform: activated", "AdManager: content game_launch", "AdManager: banner loaded",
			"AdManager: interstitial loaded", "AdManager: Tapjoy started", "Scene Menus loaded at 0.12 s", "Play_Btn moves to -120",
			"Arsenal_Btn moves to -200", "AdManager: content main_menu", "SigIn_Btn moves to 255", "LeaderBoard_Btn moves to 282", "Achievements_Btn moves to 226");
		InOrder(screen, "  GameState", "  MainMenu", "  Play_Btn", "  SigIn_Btn");
		// The third argument is the decimal precision of the comparison, so y must equal -120 to
		// three places.
		Assert.Equal(-120, Find("Play_Btn").transform.localPosition.y, 3);
	}

	[Fact]
	public void SignInSavesTheLoginAndHidesTheButton()
	{
		string log = Start("wait 1", "tap SigIn_Btn");
		Assert.True(PreferenceManager.HasLogIn);
		InOrder(log, "GPGSocial: local player signed in", "Loaded Achievements: 0");
		Assert.False(Find("SigIn_Btn").activeSelf);
	}

	[Fact]
	public void SavedLoginSignsInAtStart()
	{
		// This is set before Start so the saved login is already present when the host boots.
		PreferenceManager.HasLogIn = true;
		Assert.Contains("Got Login Response: True", Start("wait 1"));
		Assert.False(Find("SigIn_Btn").activeSelf);
	}

	[Fact]
	public void LeaderboardAndAchievementsShowWhatWasReported()
	{
		Start("wait 1");
		PlayServicesManager.SubmitScore(4);
		PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_1");
		Assert.Contains("leaderboard screen: LEADERBOARD_ID_PLACEHOLDER 4", Run("tap LeaderBoard_Btn"));
		Assert.Contains("achievements screen: ACHIEVEMENT_ID_UNTOUCHABLE_1", Run("tap Achievements_Btn"));
	}

	[Fact]
	public void PlayLoadsTheGameplay()
	{
		string log = Start("wait 1", "tap Play_Btn");
		Assert.Equal(Constants.Android_Scene.LOADING, Constants.Current_Scene);
		Assert.Contains("Scene LoadingScene loaded", log);
	}

	[Fact]
	public void BackQuitsFromTheMenuButNotWhileLoading()
	{
		Start("wait 1");
		// Current_Scene is set directly rather than by loading a scene, so escape is judged only
		// by this value.
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Run("key escape");
		Assert.False(Engine.quit);
		Constants.Current_Scene = Constants.Android_Scene.MENU;
		Assert.Contains("Application.Quit", Run("key escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ResumeAdsWaitThenAlternate()
	{
		Assert.Contains("returning, realtime is", Start("wait 1", "pause", "resume"));
		// After 25 more seconds a pause alone shows nothing, and the next resume shows the
		// game_resume content. From then on, pause and resume pairs show it every other time.
		Run("wait 25");
		Assert.DoesNotContain("game_resume", Run("pause"));
		Assert.Contains("AdManager: content game_resume", Run("resume"));
		Assert.DoesNotContain("game_resume", Run("pause", "resume"));
		Assert.Contains("AdManager: content game_resume", Run("pause", "resume"));
	}

	[Fact]
	public void WaitSceneLoadsTheMenuASecondLater()
	{
		Start("wait 1", "load Wait");
		// At 0.9 s after Wait loads the menu has not yet loaded, and 0.2 s more crosses the
		// one-second mark.
		Assert.DoesNotContain("Scene Menus", Run("wait 0.9"));
		Assert.Contains("Scene Menus", Run("wait 0.2"));
	}
}
