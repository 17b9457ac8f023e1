/*
 * Moves the player through a ring of level areas. levelStartingPositions and levelSpawnManagers
 * are parallel arrays indexed by moveCounter, which holds the index of the next area and wraps to
 * 0. When a level completes, it bumps the saved level number and freezes player control. When the
 * result panel's continue is pressed, it deactivates the current area, moves the player to the
 * next one and restores control.
 */
using UnityEngine;

public class LevelSwitchHandler : MonoBehaviour {

	public PlayerScript player;
	public HudScript hud;
	
	public Transform[] levelStartingPositions;
	public EnemySpawnManager[] levelSpawnManagers;

	
	private Transform currentStartPos;
	private EnemySpawnManager currentSpawnManager;

	private int moveCounter = 1;

		
	void OnEnable()
	{

		EnemySpawnManager.OnLevelCompleted += OnLevelComplete;
		LevelCompleteFailScript.OnContinuePressed += onContinuePressed;
	}
	
	void OnDisable()
	{
		EnemySpawnManager.OnLevelCompleted -= OnLevelComplete;
		LevelCompleteFailScript.OnContinuePressed -= onContinuePressed;
	}

	
	// Use this for initialization
	void Start () {
		startMovement();
	}


	public void startMovement(){
		// Always begins at area 0, leaving moveCounter at 1 (or 0 with a single area) for the
		// first continue.
		moveCounter = 0;

		currentStartPos = levelStartingPositions[moveCounter];
		currentSpawnManager = levelSpawnManagers[moveCounter];
		
		player.moveplayer (currentStartPos,currentSpawnManager);

		incrementCounter ();
	}

	// Update is called once per frame
	void Update () {

	}

	public void OnLevelComplete(){
		player.hideGuns ();
		hud.resetPowers ();

		PreferenceManager.setLevelNumber(PreferenceManager.getLevelNumber()+1);

		player.controlScript.enabled = false;

		hud.lvlComplete ();
	}

	private void incrementCounter(){
		moveCounter ++;
		// Wraps by the spawn manager count; with 3 areas, the counter goes 1, 2, 0, 1.
		// levelStartingPositions needs at least as many entries.
		moveCounter = (moveCounter >= levelSpawnManagers.Length)? 0 : moveCounter;
	}

	int getRandomStartingPosition(){

		return Random.Range(0,levelSpawnManagers.Length);
	}


	void onContinuePressed(){
		hud.disableLvlComplete();
		Constants.reset ();


		currentSpawnManager.gameObject.SetActive(false);
		currentStartPos.gameObject.SetActive(false);


		int playerStartingIndex = moveCounter;
        
		
		Transform nextSceneStartPos = levelStartingPositions[playerStartingIndex];
		EnemySpawnManager nextSceneSpawnManager = levelSpawnManagers[playerStartingIndex];
		
		player.moveplayer (nextSceneStartPos,nextSceneSpawnManager);
        incrementCounter();
        currentSpawnManager = nextSceneSpawnManager;
		currentStartPos = nextSceneStartPos;
		
		player.controlScript.enabled = true;
	}
}
