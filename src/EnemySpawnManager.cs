using UnityEngine;
using System.Collections;

/// <summary>
/// A level's zombies: while active it spawns them from the pool at its spawn points, wave after wave,
/// pays the cash of each kill and raises OnLevelCompleted when no enemy remains.
/// </summary>
public class EnemySpawnManager : MonoBehaviour
{
	public static event System.Action OnLevelCompleted;

	// Spawn point i takes prefab i modulo their count.
	public BaseZombieScript[] zombiePrefabs;
	public Transform[] spawnPoints;

	public int totalEnemies;
	public float zombieHealth;
	public float stopDistance;
	public float waveDelay;
	public int killCash;

	void OnEnable()
	{
		Constants.totalEnemies = totalEnemies;
		LMC.g_enemyUnitsRemaining = totalEnemies;
		BaseZombieScript.OnEnemyKilled += onEnemyKilled;

		foreach (BaseZombieScript prefab in zombiePrefabs)
		{
			prefab.CreatePool();
		}
		StartCoroutine(spawnWaves());
	}

	void OnDisable()
	{
		BaseZombieScript.OnEnemyKilled -= onEnemyKilled;
	}

	// A wave fills every spawn point; spawns past totalEnemies destroy themselves.
	IEnumerator spawnWaves()
	{
		while (Constants.totalSpawn < Constants.totalEnemies)
		{
			for (int i = 0; i < spawnPoints.Length; i++)
			{
				BaseZombieScript zombie = zombiePrefabs[i % zombiePrefabs.Length].Spawn(spawnPoints[i].position, spawnPoints[i].rotation);
				zombie.onSpawn(zombieHealth, stopDistance);
			}
			yield return new WaitForSeconds(waveDelay);
		}
	}

	void onEnemyKilled()
	{
		Constants.killBonus += killCash;

		if (LMC.g_enemyUnitsRemaining <= 0 && OnLevelCompleted != null)
		{
			OnLevelCompleted();
		}
	}

	public LMC getLevelManager()
	{
		return GetComponent<LMC>();
	}
}
