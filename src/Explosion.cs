using UnityEngine;

/// <summary>
/// A bullet's explosion: it goes back to its pool after a moment.
/// </summary>
public class Explosion : MonoBehaviour
{
	public float duration;

	void OnEnable()
	{
		Invoke("recycle", duration);
	}

	void recycle()
	{
		this.Recycle();
	}
}
