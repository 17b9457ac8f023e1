/*
 * Keeps the player's saved values in PlayerPrefs, one key each. Flags are stored as the ints 1 and
 * 0, and a key never written reads as the given default, so a new player starts at level 1 with no
 * coins, cash or Untouchable. The increment methods read the stored value and write back the sum,
 * so a negative count lowers it.
 */
using UnityEngine;

/// <summary>
/// The player's saved values, on PlayerPrefs.
/// </summary>
public class PreferenceManager
{
	public static bool HasLogIn
	{
		// Any stored value other than 1 reads as false.
		get { return PlayerPrefs.GetInt("HasLogIn", 0) == 1; }
		set { PlayerPrefs.SetInt("HasLogIn", value ? 1 : 0); }
	}

	public static bool AdsRemoved
	{
		get { return PlayerPrefs.GetInt("AdsRemoved", 0) == 1; }
		set { PlayerPrefs.SetInt("AdsRemoved", value ? 1 : 0); }
	}

	public static bool HasRatedUs
	{
		get { return PlayerPrefs.GetInt("HasRatedUs", 0) == 1; }
		set { PlayerPrefs.SetInt("HasRatedUs", value ? 1 : 0); }
	}

	public static int getLevelNumber()
	{
		return PlayerPrefs.GetInt("LevelNumber", 1);
	}

	public static void setLevelNumber(int level)
	{
		PlayerPrefs.SetInt("LevelNumber", level);
	}

	public static int getPlayerCoins()
	{
		return PlayerPrefs.GetInt("PlayerCoins", 0);
	}

	public static void incrementPlayerCoins(int coins)
	{
		PlayerPrefs.SetInt("PlayerCoins", getPlayerCoins() + coins);
	}

	public static int getPlayerCash()
	{
		return PlayerPrefs.GetInt("PlayerCash", 0);
	}

	public static void incrementPlayerCash(int cash)
	{
		PlayerPrefs.SetInt("PlayerCash", getPlayerCash() + cash);
	}

	public static int getUntouchable()
	{
		return PlayerPrefs.GetInt("Untouchable", 0);
	}

	public static void upgradeUntouchable(int count)
	{
		PlayerPrefs.SetInt("Untouchable", getUntouchable() + count);
	}

	public static bool getGameTutorialShowin()
	{
		return PlayerPrefs.GetInt("GameTutorialShown", 0) == 1;
	}

	public static void setGameTutorialShown()
	{
		PlayerPrefs.SetInt("GameTutorialShown", 1);
	}

	public static bool getStoreTutorialShown()
	{
		return PlayerPrefs.GetInt("StoreTutorialShown", 0) == 1;
	}

	public static void setStoreTutorialShown()
	{
		PlayerPrefs.SetInt("StoreTutorialShown", 1);
	}
}
