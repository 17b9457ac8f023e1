/*
 * Persistent bootstrap object. Awake activates the Play Games social platform and starts the ad
 * services. It then survives scene loads and opens the Menus scene 0.1 s later. It shows a resume
 * ad on alternating app resumes and maps the Android back key to an action for each scene.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameState : MonoBehaviour {

	const float INIT_TIME = 25f;
	bool doneInit;
	bool shownOnce;

	void Awake()
	{
		Social.Active = new GPGSocial();

		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();

		AdManager.ShowPHContent("game_launch");
		AdManager.loadBanner();

		DontDestroyOnLoad( this.gameObject );
		AdManager.LoadMopubInterstitial();

		AdManager.initTapJoy();

		Invoke("loadGameplayScene", 0.1f);
	}

	void loadGameplayScene()
	{
		Application.LoadLevel("Menus");
	}

    void OnApplicationPause (bool pauseStatus)
    {
		// Pause events during the first INIT_TIME (25) seconds of real time are ignored
		// completely.
		if (Time.realtimeSinceStartup < INIT_TIME)
		{
			Debug.Log( "returning, realtime is : " + Time.realtimeSinceStartup );
			return;
		}

		if (!doneInit)
		{
			// The first pause event after that window only arms the resume logic.
			doneInit = true;
		}
		else
		{
			if (!pauseStatus)
			{
				// resumed
                                if (!shownOnce)
                                {
                                    shownOnce = true;
                                    AdManager.ShowPHContent("game_resume");
                                }
                                else
                                {
                                    shownOnce = false;
                                }
			}
		}
    }
	
	// Update is called once per frame
	void Update () {
		if ( Application.platform == RuntimePlatform.Android )
		{
			if ( Input.GetKeyUp( KeyCode.Escape ) )
			{
				if ( Constants.Current_Scene == Constants.Android_Scene.LOADING )
				{
					return;
				}

				switch( Constants.Current_Scene )
				{
				case Constants.Android_Scene.SPLASH:
					break;
				case Constants.Android_Scene.MENU:
					Application.Quit();
					break;
				case Constants.Android_Scene.STORE:
					// Back does nothing in the store until its tutorial has been shown.
					if ( PreferenceManager.getStoreTutorialShown() )
					{
						if ( Constants.StoreFromMenu )
						{
							Constants.Current_Scene = Constants.Android_Scene.MENU;
							Constants.getStore().gameObject.SetActive( false );
						}
						else
						{
							Constants.getHud().onStoreClosed();
							Constants.getStore().gameObject.SetActive( false );
						}
					}
					break;
				case Constants.Android_Scene.LOADING:
					break;
				case Constants.Android_Scene.GAMEPLAY:
					// Back pauses gameplay only once; while already paused it is ignored.
					if ( Methods.isPaused() == false )
					{
						Methods.pauseGame();
						Constants.getHud().onBackPause();
					}
					break;
				case Constants.Android_Scene.LEVELFAILCOMPLETE:
					break;
				default:
					Application.LoadLevel( "Menus" );
					break;
				}
			}
		}
	}
}
