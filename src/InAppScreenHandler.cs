/*
 * Drives the store screen. It shows either the coins or the cash panel according to
 * Constants.CashSelected and displays both balances from PreferenceManager. Offer choices are
 * forwarded to InAppHandler's static purchase methods and logged as GA design events. While
 * enabled, it listens to InAppHandler events, rereading balances after a grant and hiding AdMob
 * once ads are removed.
 */
using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {

    public TextMesh coinCurrency;
    public TextMesh cashCurrency;

	public GameObject CoinsPanel;
	public GameObject CashPanel;


    // Use this for initialization
    void Start () {
        // Start runs only on the first activation, so later openings refresh balances only through
        // purchase events. InAppHandler.initialize is guarded, so calling it after InAppHandler
        // has already initialized only logs.
        PreferenceManager.setStoreTutorialShown();
        InAppHandler.initialize();
        reloadCash();
    }

    void OnEnable()
    {
        Debug.Log(Constants.CashSelected);

		if(Constants.CashSelected)
		{
			CashPanel.SetActive(true);
			CoinsPanel.SetActive(false);
		}else
		{
			CoinsPanel.SetActive(true);
			CashPanel.SetActive(false);
		}

        LeanTween.moveLocalY(gameObject, 20f, 1f).setEase(LeanTweenType.easeInBack);
        // Listeners are attached only while the screen is enabled. OnClosePressed deactivates the
        // object, which runs OnDisable and removes them.
        InAppHandler.AdStatusRecieved += AdStatus;
        InAppHandler.CashPurchased += updateCash;
    }

    void OnDisable()
    {
        InAppHandler.AdStatusRecieved -= AdStatus;
        InAppHandler.CashPurchased -= updateCash;
    }

    private void updateCash(int c)
    {
        print("Coins bought" + c);
        reloadCash();
    }

    private void reloadCash()
    {
        this.coinCurrency.text = "" + PreferenceManager.getPlayerCoins();
        this.cashCurrency.text = "" + PreferenceManager.getPlayerCash();
    }

    /// <summary>
    /// A false status is ignored, so this screen never turns ads back on; it only records removal
    /// and hides the banner.
    /// </summary>
    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        if(status == true)
        {
            PreferenceManager.AdsRemoved = true;
            AdManager.hideAdmob();
        }
    }

	/// <summary>
	/// Offer1 to Offer4 buy the coin products and Offer5 to Offer8 buy the cash products. Each logs
	/// its "Try" events right after requesting the purchase, before the store has answered.
	/// </summary>
	void Offer1Selected(){

		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash1();
		
		GA.API.Design.NewEvent ("Level"+level+":Store:Coins"+25);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:199");
	}
	
	void Offer2Selected(){
		
		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash2();
		
		GA.API.Design.NewEvent ("Level"+level+":Store:Coins"+75);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:499");
	}
	
	void Offer3Selected(){
		
		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash3();
		
		GA.API.Design.NewEvent ("Level"+level+":Store:Coins"+150);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:999");
	}
	
	void Offer4Selected(){
		
		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash4();
		
		GA.API.Design.NewEvent ("Level"+level+":Store:Coins"+275);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:1499");
	}
	
	void Offer5Selected(){
		
		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash5();
		
		GA.API.Design.NewEvent ("Level"+level+":Store:Cash"+50000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:199");
	}
	
	void Offer6Selected(){
		
		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash6();

		GA.API.Design.NewEvent ("Level"+level+":Store:Cash"+50000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:499");
	}

	void Offer7Selected(){

		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash7();

		GA.API.Design.NewEvent ("Level"+level+":Store:Cash"+150000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:999");
	}

	void Offer8Selected(){

		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash8();

		GA.API.Design.NewEvent ("Level"+level+":Store:Cash"+350000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:1499");
	}
	
	void removeAdsSelected(){
		
		string level = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_AdRemoval();

		GA.API.Design.NewEvent ("Level"+level+":Store:RemoveAds");
		
		GA.API.Design.NewEvent ("Store:IAP:Try:99");
	}








	public void OnClosePressed(){

        // SetActive(false) runs in the same frame the tween starts, so the panel disappears at
        // once; AdMob is shown again on close.
        LeanTween.moveLocalY(gameObject, 500f, 1f).setEase(LeanTweenType.easeSpring);
        gameObject.SetActive(false);
        AdManager.showAdmob();

    }
}
