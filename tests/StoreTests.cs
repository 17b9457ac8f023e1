/*
 * Checks the store opened from the menu: which balance panel it shows, and the coin and cash
 * texts. It also checks purchases through GoogleIAB for owned, unpaid, paid and ad-removal
 * products, and closing by button or back key from both the menu and gameplay. markPaid is called
 * before the tap or before Start that should find the purchase, since a product that is not marked
 * fails.
 */
using UnityEngine;
using Xunit;

public class StoreTests : Play
{
	/// <summary>
	/// Waits 0.1 s after the tap so the store is shown, then returns only the log of the given
	/// commands, not that of startup.
	/// </summary>
	static string OpenStore(params string[] commands)
	{
		Start("wait 1", "tap Store_Btn", "wait 0.1");
		return Run(commands);
	}

	[Fact]
	public void StoreShowsThePanelAndTheBalances()
	{
		PreferenceManager.incrementPlayerCoins(5);
		PreferenceManager.incrementPlayerCash(700);
		OpenStore();
		Assert.True(Constants.StoreFromMenu);
		Assert.Equal(Constants.Android_Scene.STORE, Constants.Current_Scene);
		Assert.True(Find("CoinsPanel").activeInHierarchy);
		Assert.False(Find("CashPanel").activeSelf);
		Assert.Equal("5", Find("CoinsText").GetComponent<TextMesh>().text);
		Assert.Equal("700", Find("CashText").GetComponent<TextMesh>().text);
		// CashSelected takes effect when the store opens, so it is checked only after closing and
		// reopening.
		Constants.CashSelected = true;
		Run("tap Close", "tap Store_Btn");
		Assert.True(Find("CashPanel").activeInHierarchy);
		Assert.False(Find("CoinsPanel").activeSelf);
	}

	[Fact]
	public void BillingStartCreditsAnOwnedProductOnce()
	{
		// Marking coins paid before Start makes billing find an owned purchase at boot, which is
		// consumed and credited as 25 coins. Opening the store later reports it already
		// initialized and does not credit again.
		GoogleIAB.markPaid(InAppHandler.InAppID_Coins1);
		InOrder(Start("wait 1"), "billingSupportedEvent", "total purchases: 1", "consumePurchaseSucceededEvent: GooglePurchase cfs0001");
		Assert.False(InAppHandler.areAdsDisabled);
		Assert.Contains("InApp Already initialized.", Run("tap Store_Btn", "wait 0.1"));
		Assert.Equal(25, PreferenceManager.getPlayerCoins());
		Assert.Equal("25", Find("CoinsText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void UnpaidOfferFailsAndKeepsTheBalances()
	{
		string log = OpenStore("tap Offer1");
		InOrder(log, "purchaseFailedEvent: not paid: cfs0001", "GA design: Level1:Store:Coins25", "GA design: Store:IAP:Try:199");
		Assert.Equal(0, PreferenceManager.getPlayerCoins());
	}

	[Fact]
	public void PaidCashIsConsumedCreditedAndShown()
	{
		Constants.CashSelected = true;
		OpenStore();
		// Because it is marked paid after the store opens, the purchase goes through on the tap.
		// Once that purchase is consumed, a second tap of Offer6 fails.
		GoogleIAB.markPaid(InAppHandler.InAppID_Cash2);
		string log = Run("tap Offer6");
		InOrder(log, "consumePurchaseSucceededEvent: GooglePurchase cfs0006", "GA design: Level1:Cash150000:Success", "Coins bought150000");
		Assert.Equal(150000, PreferenceManager.getPlayerCash());
		Assert.Equal("150000", Find("CashText").GetComponent<TextMesh>().text);
		Assert.Contains("purchaseFailedEvent", Run("tap Offer6"));
	}

	[Fact]
	public void RemovingAdsHidesTheBannerAndEveryAdAfter()
	{
		OpenStore();
		GoogleIAB.markPaid(InAppHandler.InAppID_AdRemoval);
		Assert.Contains("AdManager: banner hidden", Run("tap RemoveAds"));
		Assert.True(InAppHandler.areAdsDisabled);
		Assert.True(PreferenceManager.AdsRemoved);
		// Once ads are removed, closing the store logs that no banner is shown instead of showing
		// it again.
		Assert.Contains("AdManager: ads removed, no banner shown", Run("tap Close"));
	}

	[Fact]
	public void CloseAndBackHideTheStore()
	{
		Assert.Contains("AdManager: banner shown", OpenStore("tap Close"));
		Assert.False(Find("Store").activeSelf);
		Run("tap Store_Btn", "key escape");
		Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
		Assert.False(Find("Store").activeSelf);

		// The store shown during gameplay: back hands the game back to the HUD.
		Run("tap Store_Btn");
		// With StoreFromMenu false, back treats the store as opened in gameplay. The disabled
		// HudScript on an object tagged Hud and the paused game give back a HUD to return to and a
		// pause to resume.
		Constants.StoreFromMenu = false;
		var hud = new GameObject("Hud") { tag = "Hud" };
		hud.AddComponent<HudScript>().enabled = false;
		Methods.pauseGame();
		Run("key escape");
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
		Assert.False(Methods.isPaused());
		Assert.False(Find("Store").activeSelf);
	}
}
