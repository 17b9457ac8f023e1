using UnityEngine;

/// <summary>
/// Values shared by the scenes: the scene state, the current level's counts and the rate-us counter.
/// </summary>
public class Constants
{
	public enum Android_Scene { SPLASH, MENU, STORE, LOADING, GAMEPLAY, LEVELFAILCOMPLETE }

	public static Android_Scene Current_Scene = Android_Scene.SPLASH;

	public static bool StoreFromMenu;
	public static bool CashSelected;

	public static int totalEnemies;
	public static int totalSpawn;
	public static bool isGotHit;
	public static bool isGameOver;
	public static int killBonus;

	public static int kill_count_zombie_01;
	public static int kill_count_zombie_02;
	public static int kill_count_tank;
	public static int kill_count_copter;
	public static int kill_count_rocket;

	public static int RATEUS_COUNTER;
	public const int SHOW_RATEUS_VALUE = 3;

	public const float AIRSTRIKE_DAMAGE = 100f;

	public static HudScript getHud()
	{
		return GameObject.FindGameObjectWithTag("Hud").GetComponent<HudScript>();
	}

	// The store is inactive while it is closed.
	public static InAppScreenHandler getStore()
	{
		return Object.FindObjectOfType<InAppScreenHandler>(true);
	}

	// The per-level values back to their start, for the next level or a retry.
	public static void reset()
	{
		totalEnemies = 0;
		totalSpawn = 0;
		isGotHit = false;
		isGameOver = false;
		killBonus = 0;
		kill_count_zombie_01 = 0;
		kill_count_zombie_02 = 0;
		kill_count_tank = 0;
		kill_count_copter = 0;
		kill_count_rocket = 0;
	}
}
