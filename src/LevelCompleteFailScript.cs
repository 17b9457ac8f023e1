/*
 * Fills the end-of-level panel each time it is enabled. It resets the spawn counters, advances the
 * untouchable count and its achievements, and requests ads. It then shows the level's cash, coin,
 * health and kill figures and credits the cash and coins through PreferenceManager.
 * Constants.isGameOver selects the failed or completed layout. Retry reloads the loading scene,
 * while Next raises OnContinuePressed, which LevelSwitchHandler uses to move the player to the
 * next area.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteFailScript : MonoBehaviour {


	public static event System.Action OnContinuePressed;

	public RateUsScript rateUs;
	public HudScript hud;
	public PlayerScript player;
	public AudioSource failSound;
    public AudioSource completeSound;

	EnemySpawnManager spawnManager;
	public TextMesh Title;
	public TextMesh CashText;
    public TextMesh CoinsText;
	public TextMesh PlayerHealthText;
	public TextMesh EnemyScoreText;
	public TextMesh TankScoreText;
	public TextMesh HelicopterScoreText;
    public TextMesh rocketText;
    public tk2dTextMesh WinText;
    public tk2dTextMesh FailText;
	
	public GameObject btnRetry;
	public GameObject btnContinue;
	
	public GameObject BG;

    bool IslevelFail = true;

    int Cash = 200;
	int Coins = 3;
	int PlayerHealth = 100;
	int EnemyScore = 20;
	int TankScore = 3;
	int HelicopterScore = 2;



	void Start () {
	
	}
	
	void OnEnable () {
        Constants.totalEnemies = 0;
        Constants.totalSpawn = 0;

        // When the player was not hit, the stored untouchable count is upgraded and reread.
        // Achievements unlock only when it equals exactly 1, 5, 10 or 50.
        if (!Constants.isGotHit)
        {
			PreferenceManager.upgradeUntouchable(1);
			int untouch = PreferenceManager.getUntouchable();

			switch(untouch)
			{
			case 1:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_1");break;
			case 5:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_2");break;
			case 10:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_3");break;
			case 50:PlayServicesManager.UnlockAchievement("ACHIEVEMENT_ID_UNTOUCHABLE_4");break;
			}

        }

		AdManager.ShowPHContent("level_complete");

		// The interstitial is requested half a second later by the coroutine, after the PH content
		// request.
		StartCoroutine( ShowMopub());

		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;

		setValues ();

		// Until the player has rated, every enable raises the shared counter. The rate-us panel
		// opens on multiples of SHOW_RATEUS_VALUE; for example, a value of 3 opens it on the
		// third, sixth and ninth result.
		if (!PreferenceManager.HasRatedUs) {
			Constants.RATEUS_COUNTER ++;
			if(Constants.RATEUS_COUNTER % Constants.SHOW_RATEUS_VALUE == 0)
			{
				rateUs.gameObject.SetActive(true);
			}
		}

	}

	IEnumerator ShowMopub()
	{
		yield return new WaitForSeconds(0.5f);
		print("Mopub");
		AdManager.ShowMopubInterstitial ();
	}

	void setValues(){

        float health = player.getHealth();

        spawnManager = GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>();
        // Cash is the kill bonus plus, only on success, the stage completion cash. The coin bonus
        // uses health before the clamp below, which changes only the displayed text.
        int bonus = Constants.killBonus + (Constants.isGameOver ? 0 : spawnManager.getLevelManager().calculateStageCompletionCash());
        int coins = spawnManager.getLevelManager().calculateStagebonus(health);

		CashText.text = bonus+"";
		CoinsText.text = coins + "";
        
        if(health<0)
        {
            health=0;
        }
        PlayerHealthText.text = health + "";

        // Conditional assignment of Level complete / failed 
        if (Constants.isGameOver) {
			string level = PreferenceManager.getLevelNumber().ToString();
			GA.API.Design.NewEvent ("Level"+level+":Failure");
			BG.GetComponent<tk2dSprite>().SetSprite(19); 
			Methods.playSound(failSound);
            // On failure, coins are zeroed before crediting, so a failed level still pays its cash
            // bonus but no coins.
            coins = 0;
			Title.text = "LEVEL FAILED";
			WinText.gameObject.SetActive(false);	
			btnRetry.SetActive(true);
			btnContinue.SetActive(false);
			FailText.gameObject.SetActive(true);
			CoinsText.text = coins+"";
		}else {
            string level = PreferenceManager.getLevelNumber().ToString();
            GA.API.Design.NewEvent ("Level"+level+":Success");
            PlayServicesManager.SubmitScore(PreferenceManager.getLevelNumber());
            Methods.playSound(completeSound);
            BG.GetComponent<tk2dSprite>().SetSprite(0);
        }


        // Balances are credited here once per activation of the panel.
        PreferenceManager.incrementPlayerCoins(coins);
        PreferenceManager.incrementPlayerCash(bonus);
        
		EnemyScoreText.text = (Constants.kill_count_zombie_02 + Constants.kill_count_zombie_01)+"";
		TankScoreText.text = Constants.kill_count_tank+"";
		HelicopterScoreText.text = Constants.kill_count_copter+"";
        rocketText.text = Constants.kill_count_rocket+"";
	}

	public void OnRetry(){
        Constants.isGotHit = false;
        Constants.reset();
        Methods.resumeGame();
		Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevel ("LoadingScene");

	}

	public void OnNext(){
        Constants.isGotHit = false;
        // Without a subscriber, nothing happens and the scene stays LEVELFAILCOMPLETE.
        if (OnContinuePressed != null) {
			Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
			OnContinuePressed();
		}
	}
}
