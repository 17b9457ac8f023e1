/*
 * Turns the HUD's taps into game actions: airstrike and refill taps raise static events for other
 * scripts, and the airstrike also shows the explosion object until resetPowers hides it. Pause and
 * resume go through Methods; onBackPause shows the pause panel and resuming hides it. One
 * coroutine shows each effect for a fixed time.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Gameplay HUD: the power buttons, the pause panel, the hit and distance-shot effects and the level
/// screen.
/// </summary>
public class HudScript : MonoBehaviour
{
	public static event System.Action OnAirstrikePressed;
	public static event System.Action OnRefillBtnPressed;

	// A_Explosion: its trigger damages the zombies it touches.
	public GameObject airstrikeExplosion;
	public GameObject pausePanel;
	public GameObject hitEffect;
	public GameObject distanceShot;
	public GameObject levelCompleteScreen;

	void Start()
	{
		onStoreClosed();
	}

	public void onStoreClosed()
	{
		Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
		Methods.resumeGame();
	}

	void onAirstrike()
	{
		airstrikeExplosion.SetActive(true);
		if (OnAirstrikePressed != null) OnAirstrikePressed();
	}

	void onRefill()
	{
		if (OnRefillBtnPressed != null) OnRefillBtnPressed();
	}

	public void resetPowers()
	{
		airstrikeExplosion.SetActive(false);
	}

	public void ShowDistanceShot()
	{
		StartCoroutine(showFor(distanceShot, 1f));
	}

	public void playHitEffect()
	{
		StartCoroutine(showFor(hitEffect, 0.3f));
	}

	/// <summary>
	/// Overlapping calls share one object: two hit effects 0.2 seconds apart hide it at 0.3 seconds
	/// through the first call, then again at 0.5 seconds.
	/// </summary>
	IEnumerator showFor(GameObject effect, float seconds)
	{
		effect.SetActive(true);
		yield return new WaitForSeconds(seconds);
		effect.SetActive(false);
	}

	public void OnPausePressed()
	{
		Methods.pauseGame();
	}

	public void OnResumePressed()
	{
		Methods.resumeGame();
		pausePanel.SetActive(false);
	}

	public void onBackPause()
	{
		pausePanel.SetActive(true);
	}

	public void lvlComplete()
	{
		levelCompleteScreen.SetActive(true);
	}

	public void disableLvlComplete()
	{
		levelCompleteScreen.SetActive(false);
	}
}
