/*
 * Bridges the game to Google Play billing through GoogleIAB: it initializes billing once, listens
 * to GoogleIABManager callbacks while enabled, and turns owned or newly bought products into saved
 * currency and static events. When billing is reported as supported, it queries inventory for the
 * ad-removal product. The inventory and purchase-success handlers map each product id to a coin or
 * cash amount, request consumption, add the amount through PreferenceManager and raise
 * CashPurchased. Ad removal is kept in the static areAdsDisabled flag and announced through
 * AdStatusRecieved. Store screens start purchases with the static Purchase_ methods and learn the
 * outcome only through these events.
 */
using UnityEngine;
using System.Collections.Generic;

public class InAppHandler : MonoBehaviour
{
	/// <summary>
	/// Shared by every instance and scene. It is set to true when an ad-removal purchase is seen
	/// and is never set back to false in this class, so a false AdStatusRecieved is raised only
	/// while it is still false.
	/// </summary>
	public static bool areAdsDisabled = false;

	/// <summary>
	/// Starts with an empty delegate so it can be raised without a null check even when no screen
	/// is subscribed. Subscribers get true when ad removal is owned or bought, and false after a
	/// query or failed query that found none.
	/// </summary>
	public static event System.Action<bool> AdStatusRecieved = delegate { };
	/// <summary>
	/// Carries the amount granted for coin and cash products alike, so the argument alone does not
	/// say which balance changed; InAppScreenHandler rereads both.
	/// </summary>
	public static event System.Action<int> CashPurchased = delegate { };
	public static event System.Action ContinuePurchased;
	public static event System.Action AirstrikePurchased;


    /// <summary>
    /// These ids are passed to GoogleIAB and compared with GooglePurchase.productId. Coins ids pair
    /// with the Coins amounts below and Cash ids with the Cash amounts; for example, cfs0002 grants
    /// 75 coins and cfs0006 grants 150000 cash.
    /// </summary>
    public const string InAppID_AdRemoval 	= "cfs.removeads";
    public const string InAppID_Coins1 	= "cfs0001";
    public const string InAppID_Coins2 	= "cfs0002";
    public const string InAppID_Coins3 	= "cfs0003";
    public const string InAppID_Coins4 	= "cfs0004";
    public const string InAppID_Cash1 = "cfs0005";
    public const string InAppID_Cash2 = "cfs0006";
    public const string InAppID_Cash3 = "cfs0007";
    public const string InAppID_Cash4 = "cfs0008";

    private const int Coins1 = 25; 
    private const int Coins2 = 75; 
    private const int Coins3 = 175; 
    private const int Coins4 = 300; 
    private const int Cash1 = 50000;
    private const int Cash2 = 150000;
    private const int Cash3 = 350000;
    private const int Cash4 = 600000;

    private bool doneInit;

    /// <summary>
    /// Static, so the guard covers every InAppHandler and the direct call from InAppScreenHandler;
    /// GoogleIAB.init runs at most once per process through initialize.
    /// </summary>
    private static bool initialized;
    private bool shownOnce;

    // Use this for initialization
	void Start () {
	
		// Keeps the handler alive across scene loads so its GoogleIABManager subscriptions keep
		// receiving billing callbacks.
		DontDestroyOnLoad(this);
		initialize();
    }


    /// <summary>
    /// Callers may call this repeatedly; after the first call it only logs. Results arrive through
    /// GoogleIABManager events, so they reach this class only while an enabled InAppHandler is
    /// subscribed.
    /// </summary>
    public static void initialize() {
        if (!initialized)

        {
            string base64EncodedPublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            GoogleIAB.init(base64EncodedPublicKey);

            Debug.Log ("after init");

            initialized = true;
        }
        else
        {
            Debug.Log("InApp Already initialized.");
        }


    }

    /// <summary>
    /// Each subscription is paired with a removal in OnDisable. Adding one here without removing it
    /// there would leave a stale delegate and duplicate callbacks after the handler is re-enabled.
    /// </summary>
    void OnEnable()
    {
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;	
	}

    void AdStatus(bool status)
    {
        print("Ad Status = " + status);
    }

    void OnDisable()
    {
        // Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;	
	}

    void OnDestroy()
    {
        print("Script was destroyed");
    }



	void itemDataRequestFailedEvent()
	{
		Debug.Log( "itemDataRequestFailedEvent" );
	}


	void purchaseUpdatesRequestFailedEvent()
	{
		Debug.Log( "purchaseUpdatesRequestFailedEvent" );
	}
	
	
	void onSdkAvailableEvent( bool isTestMode )
	{
		Debug.Log( "onSdkAvailableEvent. isTestMode: " + isTestMode );
	}

	
	void onGetUserIdResponseEvent( string userId )
	{
		Debug.Log( "onGetUserIdResponseEvent: " + userId );
	}




	#region Google IAB events
	/// <summary>
	/// Only the ad-removal id is queried. Even so, queryInventorySucceededEvent checks every known
	/// id in the purchases list it receives.
	/// </summary>
	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
        string[] skus = { "cfs.removeads" };
        GoogleIAB.queryInventory(skus);
    }


	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}


	/// <summary>
	/// Handles purchases the store still lists as owned. Each known consumable is consumed again
	/// and credited, while the ad-removal purchase is left unconsumed so later queries keep
	/// reporting it. Unknown ids are ignored. Crediting does not wait for
	/// consumePurchaseSucceededEvent, which only logs.
	/// </summary>
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
        Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
        Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		for(int i=0;i<purchases.Count;i++)
		{
            GooglePurchase purchase = purchases[i];

			if (purchase.productId.Equals(InAppID_AdRemoval))
			{
                AdStatusRecieved(true);
                areAdsDisabled = true;
            }
            else if (purchase.productId.Equals(InAppID_Coins1))
			{
                GoogleIAB.consumeProduct(InAppID_Coins1);
                PreferenceManager.incrementPlayerCoins(Coins1);
                CashPurchased(Coins1);
            }
			else if (purchase.productId.Equals(InAppID_Coins2))
			{
                GoogleIAB.consumeProduct(InAppID_Coins2);
                PreferenceManager.incrementPlayerCoins(Coins2);
                CashPurchased(Coins2);
            }
            else if (purchase.productId.Equals(InAppID_Coins3))
			{
                GoogleIAB.consumeProduct(InAppID_Coins3);
                PreferenceManager.incrementPlayerCoins(Coins3);
                CashPurchased(Coins3);
            }
            else if (purchase.productId.Equals(InAppID_Coins4))
			{
                GoogleIAB.consumeProduct(InAppID_Coins4);
                PreferenceManager.incrementPlayerCoins(Coins4);
                CashPurchased(Coins4);
            }
            else if (purchase.productId.Equals(InAppID_Cash1))
			{
                GoogleIAB.consumeProduct(InAppID_Cash1);
                PreferenceManager.incrementPlayerCash(Cash1);
                CashPurchased(Cash1);
            }
            else if (purchase.productId.Equals(InAppID_Cash2))
			{
                GoogleIAB.consumeProduct(InAppID_Cash2);
                PreferenceManager.incrementPlayerCash(Cash2);
                CashPurchased(Cash2);
            }
            else if (purchase.productId.Equals(InAppID_Cash3))
			{
                GoogleIAB.consumeProduct(InAppID_Cash3);
                PreferenceManager.incrementPlayerCash(Cash3);
                CashPurchased(Cash3);
            }
            else if (purchase.productId.Equals(InAppID_Cash4))
			{
                GoogleIAB.consumeProduct(InAppID_Cash4);
                PreferenceManager.incrementPlayerCash(Cash4);
                CashPurchased(Cash4);
            }
        }

        // Raised once after the loop, and only if no ad-removal purchase has been seen, so
        // subscribers get an answer either way.
        if (!areAdsDisabled)
        {
            AdStatusRecieved(false);
        }

    }


	/// <summary>
	/// A failed query counts as finding no ad-removal purchase, unless an earlier event already set
	/// the flag.
	/// </summary>
	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
        if (!areAdsDisabled)
        {
            AdStatusRecieved(false);
        }
    }


	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}


	/// <summary>
	/// Handles a purchase that just completed. The level number is read first because it goes into
	/// the design event labels. The branches match the inventory handler but also send GA business
	/// events, and ad removal again is not consumed.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
        string level = PreferenceManager.getLevelNumber().ToString();
        Debug.Log( "purchaseSucceededEvent: " + purchase );

		if (purchase.productId.Equals(InAppID_AdRemoval))
		{
            AdStatusRecieved(true);
            areAdsDisabled = true;
            GA.API.Design.NewEvent(level+":RemoveAds:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 99);
        }
        else if (purchase.productId.Equals(InAppID_Coins1))
		{
            GoogleIAB.consumeProduct(InAppID_Coins1);
            PreferenceManager.incrementPlayerCoins(Coins1);
            GA.API.Design.NewEvent("Level" + level + ":Coins25:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 199);
            CashPurchased(Coins1);
        }
        else if (purchase.productId.Equals(InAppID_Coins2))
		{
            GoogleIAB.consumeProduct(InAppID_Coins2);
            PreferenceManager.incrementPlayerCoins(Coins2);
            GA.API.Design.NewEvent("Level" + level + ":Coins75:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 499);
            CashPurchased(Coins2);
        }
        else if (purchase.productId.Equals(InAppID_Coins3))
		{
            GoogleIAB.consumeProduct(InAppID_Coins3);
            PreferenceManager.incrementPlayerCoins(Coins3);
            GA.API.Design.NewEvent("Level" + level + ":Coins150:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 999);
            CashPurchased(Coins3);
        }
        else if (purchase.productId.Equals(InAppID_Coins4))
		{
            GoogleIAB.consumeProduct(InAppID_Coins4);
            PreferenceManager.incrementPlayerCoins(Coins4);
            GA.API.Design.NewEvent("Level" + level + ":Coins275:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 1499);
            CashPurchased(Coins4);
        }
        else if (purchase.productId.Equals(InAppID_Cash1))
		{
            GoogleIAB.consumeProduct(InAppID_Cash1);
            PreferenceManager.incrementPlayerCash(Cash1);
            GA.API.Design.NewEvent("Level" + level + ":Cash50000:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 199);
            CashPurchased(Cash1);
        }
        else if (purchase.productId.Equals(InAppID_Cash2))
		{
            GoogleIAB.consumeProduct(InAppID_Cash2);
            PreferenceManager.incrementPlayerCash(Cash2);
            GA.API.Design.NewEvent("Level" + level + ":Cash150000:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 499);
            CashPurchased(Cash2);
        }
        else if (purchase.productId.Equals(InAppID_Cash3))
		{
            GoogleIAB.consumeProduct(InAppID_Cash3);
            PreferenceManager.incrementPlayerCash(Cash3);
            GA.API.Design.NewEvent("Level" + level + ":Cash300000:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 999);
            CashPurchased(Cash3);
        }
        else if (purchase.productId.Equals(InAppID_Cash4))
		{
            GoogleIAB.consumeProduct(InAppID_Cash4);
            PreferenceManager.incrementPlayerCash(Cash4);
            GA.API.Design.NewEvent("Level" + level + ":Cash550000:Success");
            GA.API.Business.NewEvent("Store:IAP:Success:", "USD", 1499);
            CashPurchased(Cash4);
        }
    }


	/// <summary>
	/// Only logs, and neither event is raised, so store screens receive no signal for a failed
	/// purchase.
	/// </summary>
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
	}
	
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	
	
	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	#endregion


	/// <summary>
	/// Returns immediately; the outcome comes later through purchaseSucceededEvent or
	/// purchaseFailedEvent.
	/// </summary>
	public static void  Purchase_AdRemoval()
	{
        Debug.Log("Purchasing ad removal");
        GoogleIAB.purchaseProduct(InAppID_AdRemoval);
    }


	/// <summary>
	/// Purchase_Cash1 to Purchase_Cash4 request the four Coins products, and Purchase_Cash5 to
	/// Purchase_Cash8 request the four Cash products.
	/// </summary>
	public static void Purchase_Cash1()
	{
        GoogleIAB.purchaseProduct(InAppID_Coins1);
    }
	
	public static void Purchase_Cash2()
	{
        GoogleIAB.purchaseProduct(InAppID_Coins2);
    }
	
	public static void Purchase_Cash3()
	{
        GoogleIAB.purchaseProduct(InAppID_Coins3);
    }
	
	public static void Purchase_Cash4()
	{
        GoogleIAB.purchaseProduct(InAppID_Coins4);
    }
	


	public static void Purchase_Cash5()
	{
        GoogleIAB.purchaseProduct(InAppID_Cash1);
    }
	
	public static void Purchase_Cash6()
	{
        GoogleIAB.purchaseProduct(InAppID_Cash2);
    }
	
	public static void Purchase_Cash7()
	{
        GoogleIAB.purchaseProduct(InAppID_Cash3);
    }
	
	public static void Purchase_Cash8()
	{
        GoogleIAB.purchaseProduct(InAppID_Cash4);
    }
	






	public static void RestorePurchases()
	{

	}



	/// <summary>
	/// Takes only a product id and raises the same events and flag as the Google handlers. It
	/// neither consumes the product nor changes PreferenceManager balances.
	/// </summary>
	void purchaseSuccessfulEvent_iOS(string productID)
	{
		Debug.Log ("*****purchaseSuccessfulEvent: "+ productID);
		if (productID.Equals(InAppID_AdRemoval))
		{
			AdStatusRecieved (true);
			areAdsDisabled = true;
		}
        else if (productID.Equals(InAppID_Coins1))
		{
            CashPurchased(Coins1);
        }
		else if (productID.Equals(InAppID_Coins2))
		{
			CashPurchased (Coins2);
		}
        else if (productID.Equals(InAppID_Coins3))
		{
			CashPurchased (Coins3);
		}
        else if (productID.Equals(InAppID_Coins4))
		{
			CashPurchased (Coins4);
		}
        else if (productID.Equals(InAppID_Cash1))
		{
            CashPurchased(Cash1);
        }
		else if (productID.Equals(InAppID_Cash2))
		{
			CashPurchased (Cash2);
		}
        else if (productID.Equals(InAppID_Cash3))
		{
			CashPurchased (Cash1);
		}
        else if (productID.Equals(InAppID_Cash4))
		{
			CashPurchased (Cash4);
		}

	}
	
	void purchaseFailureEvent_iOS(string productID)
	{
		Debug.Log("IOS: ******Store purchase fail");
	}
	
}
