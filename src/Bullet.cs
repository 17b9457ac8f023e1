using UnityEngine;

/// <summary>
/// Flies forward from the turret's gun for lifeTime, then leaves its explosion and goes back to its
/// pool.
/// </summary>
public class Bullet : MonoBehaviour
{
	public Explosion explosionPrefab;
	public float speed;
	public float lifeTime;

	void OnEnable()
	{
		Invoke("explode", lifeTime);
	}

	void Update()
	{
		transform.position += transform.forward * (speed * Time.deltaTime);
	}

	void explode()
	{
		explosionPrefab.Spawn(transform.position, transform.rotation);
		this.Recycle();
	}
}
