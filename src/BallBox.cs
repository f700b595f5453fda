/*
 * Drives one ball-skin tile in the shop and the purchase flow behind it. Unlock and selection
 * persist in PlayerPrefs: the key "BallAbiUnlock" plus the ball index marks an owned ball, and
 * "SelectCurrentBall" holds the chosen index. Whenever a ball is chosen or bought, every sibling
 * tile is refreshed through CheckCurrentBall with its sibling index, so a tile's position under
 * its parent must match its ShopData index. CheckCurrentBall also caches the prices that BuyBall
 * and BuyBallGems later charge.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallBox : MonoBehaviour {

	public Image ballSkin;
	public int currentBall;
	public Transform priceBttn;
	public Transform checkMark;
	public Transform itemLockPanel;
	public Text priceofBall;
	private long currentBallprice;
	private long currentBallGems;

	/// <summary>
	/// An owned ball is selected at once. Otherwise the shared unlock panel opens with the mission
	/// progress and, depending on the player cohort, a purchase button wired to this tile.
	/// </summary>
	public void SelectCurrentBall()
	{
		if (PlayerPrefs.HasKey ("BallAbiUnlock" + currentBall.ToString ())) {
			PlayerPrefs.SetInt ("SelectCurrentBall", currentBall);
			checkMark.gameObject.SetActive (true);
			// Each sibling is refreshed with its own index i, which also resets that tile's cached
			// prices and ball number.
			for (int i = 0; i < transform.parent.childCount; i++) {
				
				transform.parent.GetChild (i).transform.GetComponent<BallBox> ().CheckCurrentBall (i);
			}

		} else {
			
			if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort () == "ThreeGrps") {
				// This overwrites UIManager's panel field, so later opens from any tile also use
				// the third panel.
				UIManager._instance.ballUnlockPanel = UIManager._instance.ballUnlockPanel3;

			}
			UIManager._instance.ballUnlockPanel.SetActive (true);
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().purchasebttn.transform.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, -140, 0f);
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().orImage.gameObject.SetActive (false);
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().description.gameObject.SetActive (true);
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().silder.gameObject.SetActive (true);

			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().description.text = GetDescriptionText ();
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().number = currentBall;
			// With progress 3 and a mission target of 10, the label reads "(3/10)".
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().currentprogress.text = "(" +   UIManager._instance.GetPlayerPrefsValue (PlatfromController._instance.ShopData.ballShopData [currentBall].ballUnlockMission.ToString ()).ToString ()
			+ "/" + PlatfromController._instance.ShopData.ballShopData [currentBall].missionUnlockNumber + ")";

			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().SetNow ();
			// The float casts make this a fractional ratio, so 3 of 10 fills the slider to 0.3.
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().silder.value = (float)UIManager._instance.GetPlayerPrefsValue (PlatfromController._instance.ShopData.ballShopData [currentBall].ballUnlockMission.ToString ()) /(float) PlatfromController._instance.ShopData.ballShopData [currentBall].missionUnlockNumber;

			// The button starts hidden and is shown again only for the cohorts below: coins in
			// "SkinWithPoints", gems in "IAPWithOutExtralife" and "ThreeGrps". The button is shared
			// by every unlock panel opener, so the listeners of earlier opens are removed first.
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().purchasebttn.gameObject.SetActive (false);
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().purchasebttn.onClick.RemoveAllListeners ();
			if (VoodooSauce.GetPlayerCohort () == "SkinWithPoints") {
				
				
				UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().purchasebttn.gameObject.SetActive (true);
				// Coin buyers see ballprice, which BuyBall charges from the coin balance.
				UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().totalGems.text = UIManager._instance.GetAbreviation(PlatfromController._instance.ShopData.ballShopData [currentBall].ballprice);
				UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().purchasebttn.onClick.AddListener (BuyBall);
			}
			if (VoodooSauce.GetPlayerCohort () == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort () == "ThreeGrps") {
				UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().purchasebttn.gameObject.SetActive (true);
				// Gem buyers see coinprice, which BuyBallGems charges from the gem balance.
				UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().totalGems.text = UIManager._instance.GetAbreviation(PlatfromController._instance.ShopData.ballShopData [currentBall].coinprice);
				UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().purchasebttn.onClick.AddListener (BuyBallGems);
					}
		}

	}
	/// <summary>
	/// Fills the "*x" placeholder in the ball's description with its mission target, so "Reach *x"
	/// with a target of 10 becomes "Reach 10".
	/// </summary>
	public string GetDescriptionText()
	{
		string unlockDescription = PlatfromController._instance.ShopData.ballShopData [currentBall].Description;
		string descriptionText = string.Empty;
		 descriptionText=	unlockDescription.Replace ("*x", PlatfromController._instance.ShopData.ballShopData [currentBall].missionUnlockNumber.ToString());
		return descriptionText;
	}
	/// <summary>
	/// Resets the tile to its locked look, loads ball ballNumber's prices into the fields the Buy
	/// methods charge, and adopts that index. PlayerPrefs.GetInt returns 0 for a missing key, so
	/// ball 0 shows the check mark before any choice is stored.
	/// </summary>
	public void CheckCurrentBall(int ballNumber)
	{
		priceBttn.gameObject.SetActive (false);
		itemLockPanel.gameObject.SetActive (true);
		priceofBall.text = UIManager._instance.GetAbreviation (PlatfromController._instance.ShopData.ballShopData [ballNumber].ballprice);
		currentBallprice = PlatfromController._instance.ShopData.ballShopData [ballNumber].ballprice;
		currentBallGems = PlatfromController._instance.ShopData.ballShopData [ballNumber].coinprice;

		currentBall = ballNumber;

		if (PlayerPrefs.HasKey ("BallAbiUnlock" + currentBall.ToString ())) {
			priceBttn.gameObject.SetActive (false);
			itemLockPanel.gameObject.SetActive (false);
		} else {
			
			itemLockPanel.gameObject.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("SelectCurrentBall") == ballNumber) {
			checkMark.transform.gameObject.SetActive (true);
			priceBttn.gameObject.SetActive (false);
		} else {
			checkMark.transform.gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// Charges the gem balance by the cached coinprice only when the balance covers it. An equal
	/// balance is allowed and leaves 0, and a shortfall does nothing. On success the ball is
	/// unlocked and selected, all tiles are refreshed, and ONClickOnit is called on the current
	/// unlock panel.
	/// </summary>
	public void BuyBallGems()
	{
		
		if(currentBallGems <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()))
		{
			long gemsLeft = (UIManager._instance.GetPlayerPrefsValue (GamePlayerPrefs.totalGems.ToString ()) - currentBallGems);
			SoundManager._instance.levelUp.Play ();
			UIManager._instance.SetPlayerPrefsValue (GamePlayerPrefs.totalGems.ToString (), gemsLeft.ToString ());

			ShopManager._instance.totalCoins.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue (GamePlayerPrefs.totalGems.ToString ()));
			PlayerPrefs.SetInt ("BallAbiUnlock" + currentBall.ToString(), 1);
			priceBttn.gameObject.SetActive (false);
			checkMark.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("SelectCurrentBall",   currentBall  );
			for (int i = 0; i < transform.parent.childCount; i++) {

				transform.parent.GetChild (i).transform.GetComponent<BallBox> ().CheckCurrentBall (i);
			}
			// An abbreviated gem balance longer than 3 characters, such as "1.2K", uses the
			// smaller font.
			if (ShopManager._instance.totalCoins.text.Length > 3) {

				ShopManager._instance.totalCoins.fontSize = 67;
			} else {
				ShopManager._instance.totalCoins.fontSize = 78;
			}
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().ONClickOnit ();
		}
	}

	/// <summary>
	/// Coin counterpart of BuyBallGems: charges the cached ballprice against totalCoin, so 250
	/// coins minus a price of 100 leaves 150. It then unlocks, selects and refreshes the same way.
	/// </summary>
	public void BuyBall()
	{

		if(currentBallprice <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()))
		{
			long coinsLeft = (UIManager._instance.GetPlayerPrefsValue (GamePlayerPrefs.totalCoin.ToString ()) - currentBallprice);
			SoundManager._instance.levelUp.Play ();
			UIManager._instance.SetPlayerPrefsValue (GamePlayerPrefs.totalCoin.ToString (), coinsLeft.ToString ());

			ShopManager._instance.totalPoints.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue (GamePlayerPrefs.totalCoin.ToString ()));
			PlayerPrefs.SetInt ("BallAbiUnlock" + currentBall.ToString(), 1);
			priceBttn.gameObject.SetActive (false);
			checkMark.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("SelectCurrentBall",   currentBall  );
			for (int i = 0; i < transform.parent.childCount; i++) {

				transform.parent.GetChild (i).transform.GetComponent<BallBox> ().CheckCurrentBall (i);
			}
			// Same length-based font switch as in BuyBallGems, applied to the coin label.
			if (ShopManager._instance.totalPoints.text.Length > 3) {

				ShopManager._instance.totalPoints.fontSize = 67;
			} else {
				ShopManager._instance.totalPoints.fontSize = 78;
			}
			UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel> ().ONClickOnit ();
		}
	}
}
