/*
 * Runs the first-play tutorial as a chain of dialogs: welcome, movement, airstrike, refill,
 * instructions, then completion. Each step's handler hides its dialog, pauses or resumes the HUD,
 * and schedules the next step with Invoke. HUD airstrike and refill events move the chain forward
 * while it runs. Once PreferenceManager records completion, the object turns itself off in
 * OnEnable.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour {
	public PlayerScript player;
	public HudScript hud;
	public GameObject bg;

	public GameObject welcomeDialog, moveDialog;
	public GameObject airstrikeDialog;
	public GameObject refillDialog;
	public GameObject tutorialCompleteDialog;
	public GameObject instructionDialogue;

	public GameObject airstrikeArrow, refillArrow, instructionArrow;

	public GameObject btnAirstrike, btnInVul, btnMines, btnHealthUp, btnPowerUp;

	void Start () {
	}

	void OnEnable()
	{
		if ( PreferenceManager.getGameTutorialShowin () == false ) {
			welcomeDialog.SetActive(true);

			// Subscribes only when the tutorial runs. Removing a handler that was never added is a
			// no-op, so OnDisable can always unsubscribe.
			HudScript.OnAirstrikePressed += OnAirStrikePressed;
			HudScript.OnRefillBtnPressed += OnRefillPressed;
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	void OnDisable()
	{
		HudScript.OnAirstrikePressed -= OnAirStrikePressed;
		HudScript.OnRefillBtnPressed -= OnRefillPressed;
	}

	public void OnWelcomeContinuePressed()
	{
		welcomeDialog.SetActive(false);
		bg.SetActive(false);
		hud.onStoreClosed();
		// Invoke delays count scaled game time, so they stall whenever Time.timeScale is 0.
		Invoke("showMovementDialog", 3f);
	}

	public void showMovementDialog()
	{
		bg.SetActive(true);
		moveDialog.SetActive(true);
		hud.OnPausePressed();
		// All store buttons are disabled so that later steps can re-enable just the one they point
		// at.
		disableAllBtns();
	}

	public void OnTouchContinuePressed()
	{
		bg.SetActive(false);
		moveDialog.SetActive(false);
		// Player movement is unlocked here, after the movement dialog is closed.
		player.controlScript.isMovementDisabled = false;
		hud.OnResumePressed();
		Invoke("spawnEnemiesForTutorial", 5f);
	}

	public void spawnEnemiesForTutorial()
	{
		EnemySpawnManager spawnManager = GameObject.FindGameObjectWithTag( "SpawnManager" ).GetComponent<EnemySpawnManager>();

		Invoke("useAirStrike", 5f);
	}

	public void useAirStrike()
	{
		bg.SetActive (true);
		hud.OnPausePressed ();
		airstrikeDialog.SetActive(true);
	}

	public void OnAirstrikeContinuePressed()
	{
		enableCollider( btnAirstrike, true );

		bg.SetActive(false);

		airstrikeDialog.SetActive(false);

		airstrikeArrow.SetActive(true);
		// Estimated time keeps the arrow bouncing while the game is paused.
		LeanTween.moveX( airstrikeArrow, 1f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
	}

	public void OnAirStrikePressed()
	{
		hud.OnResumePressed();

		airstrikeArrow.SetActive(false);

		Invoke("showRefillDialog", 8f);

		// Disabled again after the press so the airstrike cannot be triggered a second time during
		// the tutorial.
		enableCollider( btnAirstrike, false );
	}

	public void showRefillDialog()
	{
		bg.SetActive(true);
		hud.OnPausePressed();
		refillDialog.SetActive(true);

		enableCollider( btnPowerUp, true );
	}

	public void OnRefillContinuePressed()
	{
		enableCollider( btnPowerUp, true );

		bg.SetActive(false);

		refillDialog.SetActive(false);

		refillArrow.SetActive(true);
		LeanTween.moveX( refillArrow, 1f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
	}

	public void OnRefillPressed()
	{
		hud.OnResumePressed();
		refillArrow.SetActive(false);
		Invoke("showInsctructionDialog", 5f);
	}

	public void showInsctructionDialog()
	{
		instructionDialogue.SetActive(true);
		instructionArrow.SetActive(true);
		LeanTween.moveX( instructionArrow, -0.59f, 0.2f).setLoopPingPong().setUseEstimatedTime(true);
		hud.OnPausePressed();
	}

	public void OnRojerThat()
	{
		hud.OnResumePressed();
		instructionArrow.SetActive(false);
		instructionDialogue.SetActive(false);
		Invoke("showTutorialCompleteDialog", 3f);
	}

	public void showTutorialCompleteDialog()
	{
		bg.SetActive(true);

		// Completion is saved as soon as the final dialog appears, before the player dismisses it.
		PreferenceManager.setGameTutorialShown();

		hud.OnPausePressed();
		tutorialCompleteDialog.SetActive(true);
	}

	public void onTutorialContinuePressed()
	{
		bg.SetActive(false);
		hud.OnResumePressed();
		tutorialCompleteDialog.SetActive(false);
		// Restores every button the movement step disabled.
		this.enableAllBtns();
		// Turning off runs OnDisable, so the HUD buttons no longer lead to tutorial steps.
		this.gameObject.SetActive(false);
	}

	private void disableAllBtns()
	{
		enableCollider( btnInVul, false );
		enableCollider( btnMines, false );
		enableCollider( btnHealthUp, false );
		enableCollider( btnPowerUp, false );
		enableCollider( btnAirstrike, false );
	}

	public void enableAllBtns()
	{
		enableCollider( btnInVul, true );
		enableCollider( btnMines, true );
		enableCollider( btnHealthUp, true );
		enableCollider( btnPowerUp, true );
		enableCollider( btnAirstrike, true );
	}

	private void enableCollider( GameObject btn, bool flag )
	{
		btn.collider.enabled = flag;
	}
}
