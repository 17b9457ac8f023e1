using UnityEngine;

public class InAppScreenHandler : MonoBehaviour {

    public TextMesh coinCurrency;
    public TextMesh cashCurrency;

	public GameObject CoinsPanel;
	public GameObject CashPanel;


    // Use this for initialization
    void Start () {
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

    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
        if(status == true)
        {
            PreferenceManager.AdsRemoved = true;
            AdManager.hideAdmob();
        }
    }

	void Offer1Selected(){

		string level1 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash1();
		
		GA.API.Design.NewEvent ("Level"+level1+":Store:Coins"+25);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:199");
	}
	
	void Offer2Selected(){
		
		string level2 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash2();
		
		GA.API.Design.NewEvent ("Level"+level2+":Store:Coins"+75);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:499");
	}
	
	void Offer3Selected(){
		
		string level3 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash3();
		
		GA.API.Design.NewEvent ("Level"+level3+":Store:Coins"+150);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:999");
	}
	
	void Offer4Selected(){
		
		string level4 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash4();
		
		GA.API.Design.NewEvent ("Level"+level4+":Store:Coins"+275);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:1499");
	}
	
	void Offer5Selected(){
		
		string level5 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash5();
		
		GA.API.Design.NewEvent ("Level"+level5+":Store:Cash"+50000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:199");
	}
	
	void Offer6Selected(){
		
		string level6 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash6();

		GA.API.Design.NewEvent ("Level"+level6+":Store:Cash"+50000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:499");
	}

	void Offer7Selected(){

		string level7 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash7();

		GA.API.Design.NewEvent ("Level"+level7+":Store:Cash"+150000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:999");
	}

	void Offer8Selected(){

		string level8 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_Cash8();

		GA.API.Design.NewEvent ("Level"+level8+":Store:Cash"+350000);
		
		GA.API.Design.NewEvent ("Store:IAP:Try:1499");
	}
	
	void removeAdsSelected(){
		
		string level9 = PreferenceManager.getLevelNumber().ToString();

		InAppHandler.Purchase_AdRemoval();

		GA.API.Design.NewEvent ("Level"+level9+":Store:RemoveAds");
		
		GA.API.Design.NewEvent ("Store:IAP:Try:99");
	}








	public void OnClosePressed(){

        LeanTween.moveLocalY(gameObject, 500f, 1f).setEase(LeanTweenType.easeSpring);
        gameObject.SetActive(false);
        AdManager.showAdmob();

    }
}
