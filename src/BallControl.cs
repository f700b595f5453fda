/*
 * Drives one skin entry in the shop. CheckBallPurchased reads PlayerPrefs to decide whether the
 * entry shows a lock, a price, a "new" badge and the selection marker. OnClick does one of three
 * things: buys a priced skin with coins, opens the unlock panel for a skin with no coin price, or
 * selects a skin already owned. The chosen index is stored under "onceDone" and applied to the
 * shared player sprite in PlatfromController. Selection turns off selectedImage on every sibling
 * under the same parent, then turns on this entry's marker, so every sibling must carry a
 * BallControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallControl : MonoBehaviour {

    /// <summary>
    /// Indexes ShopData.numberOfTank and builds the "Ball", "Selected" keys, so it must be a valid
    /// index into that array.
    /// </summary>
    public int number = 0;
    public Text priceText;
    public Image ballImage,lockImage,selectedImage;
    public Transform newImage;
    /// <summary>
    /// Set only by CheckBallPurchased and read by OnClick to pick its branch, so a check must run
    /// before the first click.
    /// </summary>
    bool alreadyPurchased = false;

    private void OnEnable ()
    {
        UIManager._instance.NotificationCheck ();
    }


    public void CheckBallPurchased()
	{
        
        // Writes the key that entry 0 tests further down, so an owned entry 0 always finds
        // "Selected0" and never shows the new badge.
        PlayerPrefs.SetInt("Selected0",number);

        // Ownership is the key's existence, not its value; OnClick stores "1".
        if (PlayerPrefs.HasKey ("Ball"+number.ToString()))
		{
			lockImage.transform.gameObject.SetActive(false);
			ballImage.GetComponent<Image> ().sprite= PlatfromController._instance.ShopData.numberOfTank[number].tankSkin;
			alreadyPurchased = true;
            // A "Selected" key exists once the skin has been picked at least once, which hides the
            // new badge.
            if (PlayerPrefs.HasKey("Selected" + number.ToString()))
            {
                newImage.gameObject.SetActive(false);
            }
            else
            {
                newImage.gameObject.SetActive(true);
            }
          
        }
		else
		{
			// A price of zero or less means the skin unlocks through a mission, so no price label
			// is shown, though the lock still is.
			if (PlatfromController._instance.ShopData.numberOfTank [number].tankprice > 0)
			{
				priceText.text = PlatfromController._instance.ShopData.numberOfTank [number].tankprice.ToString ();
				priceText.transform.gameObject.SetActive (true);
			}
			lockImage.transform.gameObject.SetActive(true);
			alreadyPurchased = false;
		}

        // On the very first check nothing is stored yet, so entry 0 becomes the default selection
        // and "onceDone" is created with 0; later checks select whichever entry matches the stored
        // index.
        if (!PlayerPrefs.HasKey("onceDone"))
        {
            if (number == 0)
            {
               
                PlatfromController._instance._playerMaterial.sprite = PlatfromController._instance.ShopData.numberOfTank[number].tankSkin;
                // Clears the marker on all siblings before setting this one, so only one marker
                // stays on.
                for (int i = 0; i < this.transform.parent.childCount; i++)
                {
                    GameObject sibling = this.transform.parent.GetChild(i).gameObject;
                    sibling.transform.GetComponent<BallControl>().selectedImage.transform.gameObject.SetActive(false);
                }
                selectedImage.transform.gameObject.SetActive(true);
                PlayerPrefs.SetInt("onceDone", 0);
            }
        }
        else
        {
            if (number == PlayerPrefs.GetInt("onceDone"))
            {
                PlatfromController._instance._playerMaterial.sprite = PlatfromController._instance.ShopData.numberOfTank[number].tankSkin;
                for (int i = 0; i < this.transform.parent.childCount; i++)
                {
                    GameObject sibling = this.transform.parent.GetChild(i).gameObject;
                    sibling.transform.GetComponent<BallControl>().selectedImage.transform.gameObject.SetActive(false);
                }
                selectedImage.transform.gameObject.SetActive(true);
            }

        }

    }

    /// <summary>
    /// Fills the "*x" placeholder with the coin price, or with missionUnlockNumber when the skin
    /// has no price; for example "Costs *x" with price 500 gives "Costs 500".
    /// </summary>
    public string GetDescriptionText()
	{
		string description = PlatfromController._instance.ShopData.numberOfTank [number].Description;
		string replaced = string.Empty;
		if (PlatfromController._instance.ShopData.numberOfTank [number].tankprice > 0) {
			replaced = description.Replace ("*x", PlatfromController._instance.ShopData.numberOfTank [number].tankprice.ToString ()); 
		} else {
			replaced = description.Replace ("*x",PlatfromController._instance.ShopData.numberOfTank [number].missionUnlockNumber.ToString() ); 
		}
		return replaced;
	}

    public void OnClick()
    {
        if (!alreadyPurchased)
        {
         

			if (PlatfromController._instance.ShopData.numberOfTank[number].tankprice > 0)
			{

				// The purchase goes ahead only when total coins cover the price; otherwise the
				// click changes nothing but the final NotificationCheck.
				if (PlatfromController._instance.ShopData.numberOfTank[number].tankprice <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()))
                {

                    UIManager._instance.SetPlayerPrefsValue("Ball" + number.ToString(), "1");
                    SoundManager._instance.GiftAppear.Play();
					// With 1200 coins and a price of 500, 700 is written back and shown in the
					// coin label.
					long coinsLeft = UIManager._instance.GetPlayerPrefsValue (GamePlayerPrefs.totalCoin.ToString ()) - PlatfromController._instance.ShopData.numberOfTank [number].tankprice;
					UIManager._instance.SetPlayerPrefsValue (GamePlayerPrefs.totalCoin.ToString (), coinsLeft.ToString ());
					UIManager._instance.totalCoin.text = UIManager._instance.GetPlayerPrefsValue (GamePlayerPrefs.totalCoin.ToString ()).ToString ();
                    // Rechecks after the "Ball" key is written so the lock hides and
                    // alreadyPurchased becomes true; the check still sees the previous "onceDone"
                    // index, so the selection is applied by the lines that follow.
                    CheckBallPurchased();
					PlatfromController._instance._playerMaterial.sprite = PlatfromController._instance.ShopData.numberOfTank[number].tankSkin;
					for (int i = 0; i < this.transform.parent.childCount; i++)
					{
						GameObject sibling = this.transform.parent.GetChild(i).gameObject;
						sibling.transform.GetComponent<BallControl>().selectedImage.transform.gameObject.SetActive(false);
					}
					selectedImage.transform.gameObject.SetActive(true);
					PlayerPrefs.SetInt("onceDone", number);
					newImage.gameObject.SetActive(false);
					PlayerPrefs.SetInt("Selected" + number.ToString(), number);
					priceText.transform.gameObject.SetActive(false);
				}
			} 
			else
			{
                // Mission skins open the shared panel, filled with this entry's text, sprite and
                // index before its "IN" animation plays.
                UIManager._instance.ballUnlockPanel.SetActive(true);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.text = GetDescriptionText();
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>()._sprite.sprite=ballImage.sprite;
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().number=number ;
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().SetNow();

            }

        }

        else
        {
					// An owned skin is simply selected: sprite applied, marker moved, badge and
					// price hidden, index stored in "onceDone".
					PlatfromController._instance._playerMaterial.sprite = PlatfromController._instance.ShopData.numberOfTank[number].tankSkin;
				   SoundManager._instance.click.Play();
				for (int i = 0; i < this.transform.parent.childCount; i++)
					{
						GameObject sibling = this.transform.parent.GetChild(i).gameObject;
						sibling.transform.GetComponent<BallControl>().selectedImage.transform.gameObject.SetActive(false);
					}
            selectedImage.transform.gameObject.SetActive(true);
					PlayerPrefs.SetInt("Selected" + number.ToString(), number);
					newImage.gameObject.SetActive(false);
					priceText.transform.gameObject.SetActive(false);
					PlayerPrefs.SetInt("onceDone", number);

		}
        // Runs after every click, as it does on enable, so notifications match the new coin and
        // ownership state.
        UIManager._instance.NotificationCheck();

    }
}
