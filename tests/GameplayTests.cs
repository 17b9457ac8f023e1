using UnityEngine;
using Xunit;

public class GameplayTests : Play
{
	static PlayerScript player
	{
		// Looked up on every access, so after a scene reload, as in LevelFailedOffersRetry, this
		// returns the new Player rather than a stale one.
		get { return Find("Player").GetComponent<PlayerScript>(); }
	}

	// LoadingScene with the tutorial already shown.
	static string Gameplay(params string[] commands)
	{
		// Marked before Start so the tutorial stays off for these tests (see
		// ShownTutorialTurnsItselfOff).
		PreferenceManager.setGameTutorialShown();
		Start("wait 0.5", "tap Play_Btn", "wait 0.1");
		return Run(commands);
	}

	[Fact]
	public void LevelStartsAtItsPositionAndSpawnsItsZombies()
	{
		Gameplay();
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
		Assert.True(Find("Level1Start").activeSelf);
		Assert.True(Find("Level1Spawn").activeSelf);
		Assert.False(Find("Level2Spawn").activeSelf);
		Assert.Equal(3, Constants.totalEnemies);
		Assert.Equal(3, LMC.g_enemyUnitsRemaining);
		BaseZombieScript big = Active("BigZombie")[0].GetComponent<BigZombieScript>();
		Assert.Equal(3, big.GetComponent<NavMeshAgent>().stoppingDistance);
		Assert.Single(Active("BoyZombie"));
		Run("wait 5");
		Assert.Equal(4, Constants.totalSpawn);
		Assert.Single(Active("BoyZombie"));
	}

	[Fact]
	public void ZombiesChaseAttackAndStopAtThePlayersDeath()
	{
		Gameplay();
		GameObject boy = Active("BoyZombie")[0];
		float from = Vector3.Distance(boy.transform.position, player.transform.position);
		Run("wait 14");
		// In 14 s the zombie must have closed at least 30 units of its starting distance.
		Assert.True(Vector3.Distance(boy.transform.position, player.transform.position) < from - 30);
		Assert.True(player.getHealth() < 100);
		Assert.True(player.BloodSplat.isPlaying);
		Assert.True(Constants.isGotHit);
		Assert.Equal(1, boy.GetComponent<Animator>().GetInteger("state"));
		float health = player.getHealth();
		// Moving 60 units along x takes the player out of reach, so health must stay the same over
		// the next 5 s.
		player.transform.position += new Vector3(60, 0, 0);
		Run("wait 5");
		Assert.Equal(health, player.getHealth());
		Run("wait 60");
		Assert.True(Constants.isGameOver);
		Assert.Equal(0, player.getHealth());
	}

	[Fact]
	public void MineAndAirstrikeKillEachZombieOnce()
	{
		Gameplay("wait 1.5");
		// FindLast takes the most recently created BigZombie, since more than one may be in
		// Engine.objects.
		BigZombieScript big = Engine.objects.FindLast(g => g.name == "BigZombie").GetComponent<BigZombieScript>();
		Assert.Null(Find("Mine"));
		Assert.Equal(1, Constants.kill_count_zombie_01);
		Assert.Equal(100, Constants.killBonus);
		Assert.Equal(2, LMC.g_enemyUnitsRemaining);
		Assert.True(Find("DistanceShot").activeSelf);
		Assert.Equal("death", big.anim.clip.name);
		Assert.False(big.collider.enabled);
		Run("wait 2");
		Assert.False(big.gameObject.activeSelf);
		Run("wait 2", "tap Airstrike_Btn");
		Assert.True(Find("A_Explosion").activeInHierarchy);
		// The dead zombie's own object comes back active with its collider on.
		Assert.True(big.gameObject.activeSelf);
		Assert.True(big.collider.enabled);
		Run("wait 12");
		Assert.Equal(2, Constants.kill_count_zombie_01);
		Assert.Equal(0, LMC.g_enemyUnitsRemaining);
		// 100 per kill: one kill by the mine, then two by the airstrike, gives 300.
		Assert.Equal(300, Constants.killBonus);
	}

	[Fact]
	public void LevelCompleteShowsAndCreditsTheRewards()
	{
		// Set before the run so the RateUs panel shows on this level complete, as checked below.
		Constants.RATEUS_COUNTER = 2;
		string log = Gameplay("tap Airstrike_Btn", "wait 20");
		Assert.True(Find("LevelScreen").activeSelf);
		Assert.Equal("LEVEL COMPLETE", Find("Title").GetComponent<TextMesh>().text);
		Assert.Equal("800", Find("Cash").GetComponent<TextMesh>().text);
		Assert.Equal("10", Find("Coins").GetComponent<TextMesh>().text);
		Assert.Equal("100", Find("Health").GetComponent<TextMesh>().text);
		Assert.Equal(800, PreferenceManager.getPlayerCash());
		Assert.Equal(10, PreferenceManager.getPlayerCoins());
		Assert.Equal(2, PreferenceManager.getLevelNumber());
		Assert.Equal(1, PreferenceManager.getUntouchable());
		Assert.False(Find("Guns").activeSelf);
		Assert.False(Find("A_Explosion").activeSelf);
		Assert.False(player.controlScript.enabled);
		Assert.Equal(Constants.Android_Scene.LEVELFAILCOMPLETE, Constants.Current_Scene);
		InOrder(log, "ACHIEVEMENT_ID_UNTOUCHABLE_1 unlocked", "AdManager: content level_complete", "Score 2 submitted", "AdManager: interstitial shown");
		Assert.True(Find("RateUs").activeSelf);
		Run("tap Rate");
		Assert.True(PreferenceManager.HasRatedUs);
		Assert.False(Find("RateUs").activeSelf);
	}

	[Fact]
	public void ContinueMovesToTheNextLevelAndWraps()
	{
		Gameplay("tap Airstrike_Btn", "wait 20", "tap Continue", "wait 0.1");
		Assert.False(Find("LevelScreen").activeSelf);
		Assert.Equal(0, Constants.killBonus);
		Assert.False(Find("Level1Spawn").activeSelf);
		Assert.False(Find("Level1Start").activeSelf);
		Assert.True(Find("Level2Spawn").activeSelf);
		Assert.Equal(100, player.transform.position.x);
		Assert.True(player.controlScript.enabled);
		Assert.Equal(4, Constants.totalEnemies);
		Run("tap Airstrike_Btn", "wait 25", "tap Continue", "wait 0.1");
		Assert.Equal(3, PreferenceManager.getLevelNumber());
		Assert.True(Find("Level1Spawn").activeSelf);
		// Level 3 starts again at x 0 with Level1Spawn on, so the level layouts wrap around.
		Assert.Equal(0, player.transform.position.x);
	}

	[Fact]
	public void LevelFailedOffersRetry()
	{
		Gameplay("wait 40");
		Assert.Equal("LEVEL FAILED", Find("Title").GetComponent<TextMesh>().text);
		Assert.True(Find("FailText").activeSelf);
		Assert.False(Find("WinText").activeSelf);
		Assert.Equal(19, Find("BG").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal("0", Find("Coins").GetComponent<TextMesh>().text);
		Assert.True(Find("Retry").activeSelf);
		Assert.False(Find("Continue").activeSelf);
		Assert.Contains("Scene LoadingScene loaded", Run("tap Retry"));
		Assert.False(Constants.isGameOver);
		Assert.Equal(1, PreferenceManager.getLevelNumber());
		Run("wait 0.1");
		Assert.Equal(100, player.getHealth());
	}

	[Fact]
	public void BackPausesTheGameplayButNotTheLevelScreen()
	{
		Gameplay("wait 3", "key escape");
		Assert.True(Methods.isPaused());
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("PausePanel").activeSelf);
		Vector3 at = Active("BoyZombie")[0].transform.position;
		Run("wait 20");
		// timeScale is 0, so nothing may move during the 20 s wait.
		Assert.True(Vector3.Distance(at, Active("BoyZombie")[0].transform.position) < 0.001f);
		Assert.Equal(100, player.getHealth());
		Run("tap Resume", "wait 1");
		Assert.False(Find("PausePanel").activeSelf);
		Assert.True(Vector3.Distance(at, Active("BoyZombie")[0].transform.position) > 1);

		// Set directly to stand for the level screen, where back must not pause.
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
		Run("key escape");
		Assert.False(Methods.isPaused());
	}
}
