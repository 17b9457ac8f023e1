using UnityEngine;

/// <summary>
/// The player: the health the zombies take, and the start of each level.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	public ParticleSystem BloodSplat;
	public ControlScript controlScript;
	public GameObject guns;

	private float health = 100f;

	public bool isPlayerDead()
	{
		return health <= 0;
	}

	public float getHealth()
	{
		return health;
	}

	// At no health left the level is lost and the HUD shows the level screen.
	public void setDamage(float damage)
	{
		health -= damage;

		if (health <= 0)
		{
			Constants.isGameOver = true;
			Constants.getHud().lvlComplete();
		}
	}

	public void hideGuns()
	{
		guns.SetActive(false);
	}

	public void moveplayer(Transform startPos, EnemySpawnManager spawnManager)
	{
		transform.position = startPos.position;

		startPos.gameObject.SetActive(true);
		spawnManager.gameObject.SetActive(true);
	}
}
