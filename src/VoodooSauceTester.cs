using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VoodooSauceTester : MonoBehaviour
{
	/// <summary>
	/// Registered in Awake, before any of this object's buttons can start a purchase.
	/// </summary>
	void Awake()
	{
		// Register a purchase delegate
		VoodooSauce.RegisterPurchaseDelegate(new TestPurchaseDelegate());
	}
	
	[SerializeField] Text _cohortText;
	void Start()
	{
		
	}

	public void StartGame()
	{
		// Call this method when the player starts a level
		VoodooSauce.OnGameStarted();
	}
	
	public void FinishGame()
	{
		// Introduce a 50% random chance of winning the level
		// Give and simulate a random score
		// Call this method when the player finishes a level
		VoodooSauce.OnGameFinished(UnityEngine.Random.value > 0.5f, UnityEngine.Random.value * 100f);
	}
	
	public void CustomEvent()
	{
		// Instantiate a new dictionary
		var dictionary = new Dictionary<string, object>();
		
		// Add some values to the dictionary, supported types are :
		// int, string, bool and float
		dictionary["Test Int"] = 123;
		dictionary["Test String"] = "A string value";
		dictionary["Test Float"] = 123.456f;
		
		VoodooSauce.TrackCustomEvent("My custom event", dictionary);
	}

	/// <summary>
	/// Starts false and sees only toggles made here, so the first call shows the banner.
	/// </summary>
	bool _bannerShown;
	public void ToggleBanner()
	{
		// Hide or display a banner
		if(_bannerShown) VoodooSauce.HideBanner();
		else VoodooSauce.ShowBanner(null);
		
		_bannerShown = !_bannerShown;
	}
	
	public void ShowInterstitial()
	{
		// Display an interstitial
		VoodooSauce.ShowInterstitial(() =>
		{
			// Called by the callback after watching the interstitial
			Debug.Log("COMPLETE");
		});
	}
	
	public void ShowRewardedVideo()
	{
		// Display a rewarded video
		VoodooSauce.ShowRewardedVideo(watched =>
		{
			// Called by the callback after watching the video or closing it early 
			Debug.Log("COMPLETE (watched : " + watched + ")");
		});
	}

	// Purchase examples :
	public void TogglePremium()
	{
		// Premium is turned off by deleting this PlayerPrefs key directly.
		if(VoodooSauce.IsPremium()) UnityEngine.PlayerPrefs.DeleteKey("VoodooSauce.Premium");
		else VoodooSauce.EnablePremium();
	}
	
	public void Purchase()
	{
		// Initiate a premium purchase
		VoodooSauce.Purchase("com.ixsavel.noads");
	}
	
	public void RestorePurchases()
	{
		// Restore purchases if the game features this option, call this method when the user presses this button
		VoodooSauce.RestorePurchases();
	}
	
	public void EnablePremium()
	{
		// Enable premium
		VoodooSauce.EnablePremium();
	}
}

/// <summary>
/// Every result except initialize success hides connectingPanel, so UIManager._instance must exist.
/// </summary>
class TestPurchaseDelegate : IPurchaseDelegate
{
	public void OnInitializeSuccess()
	{
		// Do nothing
	}

	public void OnInitializeFailure(UnityEngine.Purchasing.InitializationFailureReason reason)
	{
		Debug.Log("Initialize failure : " + reason);
		UIManager._instance.connectingPanel.gameObject.SetActive(false);
	}

	public void OnPurchaseComplete(string productId)
	{
		Debug.Log("Purchase is complete for product : " + productId);
		// NoAds is saved apart from the SDK premium flag.
		if (productId == "com.ixsavel.noads") {
			VoodooSauce.EnablePremium ();
			PlayerPrefs.SetInt ("NoAds" , 1);
			PlatfromController._instance.iapButton.SetActive (false);
			VoodooSauce.HideBanner ();
		}else if(productId == UIManager._instance.newTankproductID){
			// Saved before the shop check, so the unlock holds even when the shop is closed.
			UIManager._instance.SetPlayerPrefsValue ("TankAbiUnlock8" , "1");
			if (ShopManager._instance && ShopManager._instance.tankContainer.childCount >7) {
				ShopManager._instance.iAPbutton.gameObject.SetActive (false);
				// With 12 children this is index 8. It runs only when the shop is open with more
				// than 7 tanks.
				ShopManager._instance.tankContainer.GetChild (ShopManager._instance.tankContainer.childCount - 4).transform.GetComponent<TankBox>().CheckCurrentTank (8);
				ShopManager._instance.tankContainer.GetChild (ShopManager._instance.tankContainer.childCount - 4).transform.GetComponent<TankBox>().SelectCurrentTank ();
			}
		}else{
			// Other ids are checked against both life and coin packs without breaking, so every
			// matching entry grants its reward.
			for (int i = 0; i < PlatfromController._instance.levelSystemData.numberOfIapOfLife.Length; i++) {
				if(productId == PlatfromController._instance.levelSystemData.numberOfIapOfLife[i].PackProductID)
				{
					int currentNoOfLife = PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString());
					currentNoOfLife +=PlatfromController._instance.levelSystemData.numberOfIapOfLife[i].LifeToGiveThisPack;
					PlayerPrefs.SetInt (GamePlayerPrefs.NumberOfLife.ToString(),currentNoOfLife);
					// Lives are already saved. This only refreshes the life panel when it exists.
					if(ExtraLifeManager._instance)
					{
						ExtraLifeManager._instance.StartCo();
						if(PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString())>0)
						{
							ExtraLifeManager._instance.lifepurchasebttn.gameObject.SetActive(false);
							ExtraLifeManager._instance.lifeGivebttn.gameObject.SetActive(true);
							ExtraLifeManager._instance.lifeCounttetext.text = PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString()).ToString();
						}
						else
						{
							ExtraLifeManager._instance.lifepurchasebttn.gameObject.SetActive(true);
							ExtraLifeManager._instance.lifeGivebttn.gameObject.SetActive(false);
						}
					}
				}
			}
			for (int i = 0; i < PlatfromController._instance.levelSystemData.numberOfIap.Length ; i++) {
				// Packs flagged tabForVideoads never grant coins here, even when their id matches.
				if(!PlatfromController._instance.levelSystemData.numberOfIap[i].tabForVideoads 
					&& productId == PlatfromController._instance.levelSystemData.numberOfIap[i].PackProductID)
				{
					// Held as long and stored as a string, so totals above 2,147,483,647 survive.
					long coinGems = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString());
					coinGems =  coinGems +PlatfromController._instance.levelSystemData.numberOfIap[i].CoinsTOGiveToThisPack;
					UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString(),coinGems.ToString());
					if (UIManager._instance) {
						UIManager._instance.totalGemsHomescreen.text =  UIManager._instance.GetAbreviation( UIManager._instance.GetPlayerPrefsValue (GamePlayerPrefs.totalGems.ToString ()));
					}
					if (ShopManager._instance) {
						ShopManager._instance.totalCoins.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()));
					}
				}
			}
		}
		// Runs for every id, including ones that match nothing.
		UIManager._instance.connectingPanel.gameObject.SetActive(false);
	}

	public void OnPurchaseFailure(string productId, UnityEngine.Purchasing.PurchaseFailureReason reason)
	{
		Debug.Log("Purchase failed for product : " + productId + " (reason : " + reason + ")");

		UIManager._instance.connectingPanel.gameObject.SetActive(false);


		// StartCo runs only for the extra-life product, and only when ExtraLifeManager exists.
		if(productId=="com.tank.extralife" && ExtraLifeManager._instance)
		{
			ExtraLifeManager._instance.StartCo ();
		}
	}
}
