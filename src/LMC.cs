using UnityEngine;

/// <summary>
/// A level's rewards: the cash for completing the stage and the coins for the health left.
/// </summary>
public class LMC : MonoBehaviour
{
	public static int g_enemyUnitsRemaining;

	public int stageCompletionCash;
	public float healthPerCoin;

	public int calculateStageCompletionCash()
	{
		return stageCompletionCash;
	}

	public int calculateStagebonus(float health)
	{
		return health > 0 ? (int)(health / healthPerCoin) : 0;
	}
}
