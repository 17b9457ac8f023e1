using UnityEngine;

/// <summary>
/// A mine: the zombie that walks onto it takes its Damage, then the mine goes back to its pool.
/// </summary>
public class MineItemScript : MonoBehaviour
{
	public float Damage;

	public void onRecycle()
	{
		this.Recycle();
	}
}
