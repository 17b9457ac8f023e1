/*
 * Runs the main menu. The play and arsenal buttons animate in, and the arsenal tween's completion
 * callback then slides in the social buttons. Button presses go to scene loading, the store panel
 * and Google Play Games screens. A player who logged in before is authenticated automatically; a
 * successful login is saved in PreferenceManager, loads achievements and hides the sign-in button.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainMenu : MonoBehaviour {

	public GameObject StorePrefab;
	public GameObject SigIn_Btn;
	public GameObject LeaderBoard_Btn;
	public GameObject Achievements_Btn;
	public GameObject Play_Btn;
	public GameObject Arsenal_Btn;


	// Use this for initialization
	void Start () {

		LeanTween.moveLocalY (Play_Btn,-120,1).setEase(LeanTweenType.easeInBounce);
		LeanTween.moveLocalY (Arsenal_Btn,-200,1.1f).setEase(LeanTweenType.easeInBounce).setOnComplete(onPlayAnimDone);

		Constants.Current_Scene = Constants.Android_Scene.MENU;

		AdManager.ShowPHContent ("main_menu");



		if (PreferenceManager.HasLogIn) {
            Social.localUser.Authenticate (OnAuthCB);
		}

    }

    void onPlayAnimDone()
    {
        LeanTween.moveLocalX(SigIn_Btn, 255, .8f).setEase(LeanTweenType.easeInBounce);
        LeanTween.moveLocalX(LeaderBoard_Btn, 282, 1).setEase(LeanTweenType.easeInBounce);
        LeanTween.moveLocalX(Achievements_Btn, 226, 1).setEase(LeanTweenType.easeInBounce);
    }

    // Update is called once per frame
    void Update () {
	
	}


	public void OnPlayButtonPressed()
	{
        Constants.Current_Scene = Constants.Android_Scene.LOADING;
		Application.LoadLevel ("LoadingScene");
	}

	public void OnStoreButtonPressed()
	{
		Constants.StoreFromMenu = true;
		
		Constants.Current_Scene = Constants.Android_Scene.STORE;

		// The store opens by swapping active objects in this scene, without loading a scene;
		// StoreFromMenu records that it was opened from the menu.
		this.gameObject.SetActive (false);
		StorePrefab.SetActive (true);
	}

	public void OnArsenalButtonPressed()
	{


	}

	public void OnLoginPressed(){
        Social.localUser.Authenticate(OnAuthCB);
    }
	
	public void OnLeaderBoardPressed(){
		PlayServicesManager.ShowLeaderboard ();
	}
	
	public void OnAchievementsPressed(){
		PlayServicesManager.ShowAchievement (); 
	}

    void OnAuthCB(bool result)
    {
        Debug.Log("GPGUI: Got Login Response: " + result);
    
		// A failed login changes nothing, so the sign-in button stays visible for another attempt.
		if (result) {

			PreferenceManager.HasLogIn = true;

			Social.LoadAchievements (OnLoadAC);

            SigIn_Btn.SetActive(false);
        }
    }

    public void OnLoadAC(IAchievement[] achievements)
    {
        Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
    }









}
