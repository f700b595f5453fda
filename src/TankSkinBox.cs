/*
 * Drives one skin entry in a tank shop list, where skin boxes sit as siblings after the tank box
 * they belong to. Selecting an owned skin writes the choice to PlayerPrefs, changes the player
 * sprite and walks every sibling so each TankBox and TankSkinBox redraws its lock, price and
 * checkmark. Selecting a locked skin instead fills the shared unlock panel with the skin's mission
 * progress. Depending on the player cohort, it then wires the panel's purchase button to BuyTank
 * (coins) or BuyTankGems (gems). Both purchase methods deduct the balance, write the unlock keys,
 * refresh the siblings and end by calling SelectCurrentTank.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TankSkinBox : MonoBehaviour
{
    public Image tankImage;
    public Text abiltiyName;
    public Text priceText;
    public Transform checkmark;
    public Transform itemLockPanel;
    public Transform pricebttn;
    /// <summary>
    /// Index of the tank in ShopData.numberOfTank that this skin belongs to. Joined with
    /// currentSkinNumber it forms the PlayerPrefs keys: tank 2 and skin 3 give
    /// "TankAbiUnlockNewSkins23".
    /// </summary>
    public int currentParentTank;
    /// <summary>
    /// Index into that tank's tankNewSkins list.
    /// </summary>
    public int currentSkinNumber;
    /// <summary>
    /// Running counters for the sibling walk. The first counts TankBox siblings seen so far; the
    /// second counts skin boxes since the last TankBox.
    /// </summary>
    int tankparentSkinIncemrent;
    int tankChildSkinIncemrent;
    /// <summary>
    /// Prices cached by CheckCurrentTank from ShopData. BuyTank tests the coin balance against
    /// currentSkinprice and BuyTankGems tests the gem balance against currentSkinGems.
    /// CheckCurrentTank therefore has to run on this box before a purchase, since both fields start
    /// at 0.
    /// </summary>
    long currentSkinprice;
    long currentSkinGems;
    /// <summary>
    /// Selects this skin if it is owned, otherwise opens the unlock panel for it. Both counters are
    /// reset first because the sibling walk below derives every index from them.
    /// </summary>
    public void SelectCurrentTank()
    {
        tankChildSkinIncemrent = 0;
        tankparentSkinIncemrent = 0;

        if (PlayerPrefs.HasKey("TankAbiUnlockNewSkins" + currentParentTank.ToString() + currentSkinNumber.ToString()))
        {
            // Selection also needs the parent tank's own unlock key, which the purchase methods
            // write for this reason. If that key is missing, nothing happens.
            if (PlayerPrefs.HasKey("TankAbiUnlock" + currentParentTank.ToString()))
            {
                // CheckCurrentTank on each sibling compares its own joined tank-and-skin string
                // with "SelectCurrentTankNewSkin" to decide where the checkmark goes.
                PlayerPrefs.SetInt("SelectCurrentTank", currentParentTank);
                PlayerPrefs.SetString("SelectCurrentTankNewSkin", currentParentTank.ToString()+ currentSkinNumber.ToString());
                PlayerPrefs.SetInt("CurrentTankSkin", currentSkinNumber);
                PlayerPrefs.SetInt("newSkinSelect", 1);
                if (PlayerPrefs.GetInt("newSkinSelect") == 0)
                {
                    
                    UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData. numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;
                }
                else
                {
                    // The sprite is read from the skin entry addressed by the values just saved.
                    UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankNewSkins[PlayerPrefs.GetInt("CurrentTankSkin")].tankSkin;
                }
                // Walks the siblings in order. Each TankBox gets the count of TankBoxes before it;
                // each skin box gets the index of the last TankBox plus its own position after it.
                // For the order TankBox, skin, skin, TankBox, skin this yields 0, (0,0), (0,1), 1,
                // (1,0), so skin boxes must follow their tank box in the hierarchy.
                for (int i = 0; i < this.transform.parent.childCount; i++)
                {

                    if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>())
                    {
                        this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>().CheckCurrentTank(tankparentSkinIncemrent);

                        tankparentSkinIncemrent++;
                        tankChildSkinIncemrent = 0;
                    }
                    else if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankSkinBox>())
                    {
                        this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankSkinBox>().CheckCurrentTank(tankparentSkinIncemrent-1, tankChildSkinIncemrent);
                        tankChildSkinIncemrent++;
                    }
                }

                // The per-tank selection key is written before the shop notification is rechecked,
                // as in CheckCurrentTank and both purchase methods.
                PlayerPrefs.SetInt("SelectCurrentTank" + currentParentTank.ToString(), currentParentTank);
                UIManager._instance.CheckShopnotification();

            }
        }
        else
        {

            // In these two cohorts the UIManager's ballUnlockPanel field is replaced by
            // ballUnlockPanel3, and the replacement stays for every later use of that field.
            if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                UIManager._instance.ballUnlockPanel = UIManager._instance.ballUnlockPanel3;

            }
                UIManager._instance.ballUnlockPanel.SetActive(true);


                // Sets the panel up for a mission skin: the purchase button moves down, and the
                // "or" image, the description from GetDescriptionText, the tank number and the
                // progress slider are shown.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -150, 0);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().orImage.gameObject.SetActive(true);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.text = GetDescriptionText();

                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().number = currentParentTank;
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.gameObject.SetActive(true);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.gameObject.SetActive(true);



                 // Boss kills are counted under the mission name alone; every other mission is
                 // counted under the mission name joined with the tank index, so that progress is
                 // kept per tank. For 3 of 10, the text reads "(3/10)" and the slider gets 3f /
                 // 10f = 0.3.
                 if (PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].SkinUnlockMission != SkinUnlockMission.KilledNumberOfBoss)
                 {
                                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().currentprogress.text = "(" + UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].SkinUnlockMission.ToString() + currentParentTank.ToString()) + "/" + PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].missionUnlockNumber + ")";
                                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().SetNow();
                                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.value = (float)UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].SkinUnlockMission.ToString()+ currentParentTank.ToString()) / (float)PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].missionUnlockNumber;
                }
                else
                {
                
                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().currentprogress.text = "(" + UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].SkinUnlockMission.ToString()) + "/" + PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].missionUnlockNumber + ")";
                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().SetNow();
                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.value = (float)UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].SkinUnlockMission.ToString()) / (float)PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].missionUnlockNumber;
                }
                  


                // The button stays hidden unless a cohort check below shows it, so other cohorts
                // see only the progress.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(false);

                // "ThreeGrps" buys with gems, like "IAPWithOutExtralife". The listeners of earlier
                // opens are removed first, so the button runs only this skin's purchase.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.RemoveAllListeners();
                // This cohort pays priceOfSkin from the coin balance through BuyTank.
                if (VoodooSauce.GetPlayerCohort() == "SkinWithPoints")
                {


                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(true);
                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().totalGems.text = UIManager._instance.GetAbreviation(PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].priceOfSkin);
                    UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.AddListener(BuyTank);
                }
            if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(true);
                // The gem cohorts show coinPrice, which BuyTankGems deducts from the gem balance.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().totalGems.text = UIManager._instance.GetAbreviation(PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].coinPrice);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.AddListener(BuyTankGems);
                

            }
        }


    }
    /// <summary>
    /// Fills the "*x" placeholder in the skin description with the skin's own missionUnlockNumber,
    /// the count that the progress line uses.
    /// </summary>
    public string GetDescriptionText()
    {
        string unlockDescription = PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].Description;


        string descriptionText = string.Empty;
        // A description such as "Kill *x bosses" with a count of 5 becomes "Kill 5 bosses". Text
        // without "*x" is returned unchanged.
        descriptionText = unlockDescription.Replace("*x", PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].missionUnlockNumber.ToString());
        return descriptionText;
    }
    /// <summary>
    /// Redraws this box for the tank and skin index handed in by the sibling walk. Ownership and
    /// selection are tested with those indices, while prices come from this box's own
    /// currentParentTank and currentSkinNumber. The lock panel starts shown and is hidden only for
    /// an owned skin.
    /// </summary>
    public void CheckCurrentTank(int parentTank, int skinNumber)
    {
        itemLockPanel.gameObject.SetActive(true);
        currentSkinprice = PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].priceOfSkin;
        currentSkinGems = PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].coinPrice;
        priceText.text = UIManager._instance.GetAbreviation(currentSkinprice);
        // An owned skin hides its price button and lock panel and stores its per-tank selection
        // keys.
        if (PlayerPrefs.HasKey("TankAbiUnlockNewSkins" + parentTank.ToString()+ skinNumber.ToString()))
        {
            pricebttn.gameObject.SetActive(false);
            itemLockPanel.gameObject.SetActive(false);
            PlayerPrefs.SetInt("SelectCurrentTank" + parentTank.ToString(), parentTank);
            UIManager._instance.CheckShopnotification();
            PlayerPrefs.SetInt("CurrentTankSkin" + parentTank.ToString() + skinNumber.ToString(), skinNumber);
        }
        else if (PlatfromController._instance.ShopData.numberOfTank[currentParentTank].tankNewSkins[currentSkinNumber].BuyUsingPoints)
        {
            if (VoodooSauce.GetPlayerCohort() == "SkinWithPoints" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                pricebttn.gameObject.SetActive(false);
                itemLockPanel.gameObject.SetActive(true);
            }
            else
            {
                itemLockPanel.gameObject.SetActive(true);
                pricebttn.gameObject.SetActive(false);
            }
            
            
        }
        else
        {
            itemLockPanel.gameObject.SetActive(true);
            pricebttn.gameObject.SetActive(false);
        }
        // Only the box whose joined indices equal the saved selection shows its checkmark. It also
        // clears every TankBox checkmark among the siblings, so a selected skin hides the base
        // tank's mark. Boxes that do not match clear their own.
        if (PlayerPrefs.GetString("SelectCurrentTankNewSkin") == parentTank.ToString()+ skinNumber.ToString())
        {
            checkmark.transform.gameObject.SetActive(true);
            PlayerPrefs.SetInt("newSkinSelect", 1);
            for (int i = 0; i < this.transform.parent.childCount; i++)
            {

                if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>())
                {
                    this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>().checkmark.gameObject.SetActive(false);
                }

            }

        }
        else
        {


            checkmark.transform.gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// Buys this skin with gems; the gem cohorts wire this method to the panel button. An owned
    /// skin is only selected, and a balance below the price leaves everything unchanged.
    /// </summary>
    public void BuyTankGems()
    {
        if (!PlayerPrefs.HasKey("TankAbiUnlockNewSkins" + currentParentTank.ToString() + currentSkinNumber.ToString()))
        {
            if (currentSkinGems <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()))
            {
                // With 500 gems and a price of 120, 380 remain. The balance is stored as a string
                // through SetPlayerPrefsValue, and the shop label is redrawn from the stored
                // value.
                long gemsLeft = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()) - currentSkinGems;
              
                SoundManager._instance.levelUp.Play();
                UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString(), gemsLeft.ToString());
                ShopManager._instance.totalCoins.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()));
                // Both unlock keys are written before SelectCurrentTank runs at the end, since
                // that method selects only when both keys exist.
                PlayerPrefs.SetInt("TankAbiUnlock" + currentParentTank.ToString(), 1);

                UIManager._instance.SetPlayerPrefsValue("TankAbiUnlockNewSkins" + currentParentTank.ToString() + currentSkinNumber.ToString(), "1");
                pricebttn.gameObject.SetActive(false);
                checkmark.gameObject.SetActive(true);
                itemLockPanel.gameObject.SetActive(false);
                PlayerPrefs.SetInt("SelectCurrentTank" + currentParentTank.ToString(), currentParentTank);
                UIManager._instance.CheckShopnotification();
                PlayerPrefs.SetInt("CurrentTankSkin" + currentParentTank.ToString() + currentSkinNumber.ToString(), currentSkinNumber);
                // This base sprite is replaced again by the SelectCurrentTank call at the end.
                UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;

                // Same sibling walk as in SelectCurrentTank, so every box redraws for the new
                // unlock.
                for (int i = 0; i < this.transform.parent.childCount; i++)
                {

                    if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>())
                    {
                        this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>().CheckCurrentTank(tankparentSkinIncemrent);

                        tankparentSkinIncemrent++;
                        tankChildSkinIncemrent = 0;
                    }
                    else if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankSkinBox>())
                    {
                        this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankSkinBox>().CheckCurrentTank(tankparentSkinIncemrent-1, tankChildSkinIncemrent);
                        tankChildSkinIncemrent++;
                    }
                }
                UIManager._instance.CheckShopnotification();

                string currentGems;
                currentGems = ShopManager._instance.totalCoins.text;
                // More than three characters of the abbreviated gem balance switch its label to the
                // smaller font.
                if (currentGems.Length > 3)
                {
                    ShopManager._instance.totalCoins.fontSize = 67;
                }
                else
                {
                    ShopManager._instance.totalCoins.fontSize = 78;
                }

                // The saved selection still names the earlier skin here; SelectCurrentTank below
                // replaces it and redraws the checkmarks.
                if (PlayerPrefs.GetString("SelectCurrentTankNewSkin") == currentParentTank.ToString() + currentSkinNumber.ToString())
                {
                    checkmark.transform.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("newSkinSelect", 1);
                    for (int i = 0; i < this.transform.parent.childCount; i++)
                    {

                        if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>())
                        {
                            this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>().checkmark.gameObject.SetActive(false);
                        }

                    }

                }
                else
                {
                   
                    checkmark.transform.gameObject.SetActive(false);
                }
                // Selection and a second sibling refresh run through SelectCurrentTank, which
                // resets the counters. The panel's ONClickOnit is called last.
                SelectCurrentTank();

                
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().ONClickOnit();

            }
        }
        else
        {


            SelectCurrentTank();



        }
    }
    /// <summary>
    /// Coin counterpart of BuyTankGems: it tests currentSkinprice against the totalCoin balance and
    /// shows the result on the shop's totalPoints label.
    /// </summary>
    public void BuyTank()
    {
        if (!PlayerPrefs.HasKey("TankAbiUnlockNewSkins" + currentParentTank.ToString() + currentSkinNumber.ToString()))
        {
            if (currentSkinprice <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()))
            {
                // With 1000 coins and a price of 250, 750 remain.
                long coinsLeft = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) - currentSkinprice;
               
                SoundManager._instance.levelUp.Play();
                UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), coinsLeft.ToString());
                ShopManager._instance.totalPoints.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()));
                // As in BuyTankGems, both unlock keys must exist before SelectCurrentTank runs.
                PlayerPrefs.SetInt("TankAbiUnlock" + currentParentTank.ToString(), 1);

                UIManager._instance.SetPlayerPrefsValue("TankAbiUnlockNewSkins" + currentParentTank.ToString() + currentSkinNumber.ToString(), "1");
                pricebttn.gameObject.SetActive(false);
                checkmark.gameObject.SetActive(true);
                itemLockPanel.gameObject.SetActive(false);
                PlayerPrefs.SetInt("SelectCurrentTank" + currentParentTank.ToString(), currentParentTank);
                UIManager._instance.CheckShopnotification();
                PlayerPrefs.SetInt("CurrentTankSkin" + currentParentTank.ToString() + currentSkinNumber.ToString(), currentSkinNumber);
                UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;

                for (int i = 0; i < this.transform.parent.childCount; i++)
                {

                    if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>())
                    {
                        this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>().CheckCurrentTank(tankparentSkinIncemrent);

                        tankparentSkinIncemrent++;
                        tankChildSkinIncemrent = 0;
                    }
                    else if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankSkinBox>())
                    {
                        this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankSkinBox>().CheckCurrentTank(tankparentSkinIncemrent-1, tankChildSkinIncemrent);
                        tankChildSkinIncemrent++;
                    }
                }
                UIManager._instance.CheckShopnotification();
                string currentPoints;
                currentPoints = ShopManager._instance.totalPoints.text;
                // Same font rule as the gem label: an abbreviated balance longer than three
                // characters gets the smaller size.
                if (currentPoints.Length > 3)
                {
                    ShopManager._instance.totalPoints.fontSize = 67;
                }
                else
                {
                    ShopManager._instance.totalPoints.fontSize = 78;
                }


                if (PlayerPrefs.GetString("SelectCurrentTankNewSkin") == currentParentTank.ToString() + currentSkinNumber.ToString())
                {
                    checkmark.transform.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("newSkinSelect", 1);
                    for (int i = 0; i < this.transform.parent.childCount; i++)
                    {

                        if (this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>())
                        {
                            this.transform.parent.GetChild(i).transform.gameObject.GetComponent<TankBox>().checkmark.gameObject.SetActive(false);
                        }

                    }

                }
                else
                {
                 
                    checkmark.transform.gameObject.SetActive(false);
                }
                SelectCurrentTank();
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().ONClickOnit();
             
            }
        }
        else
        {


            SelectCurrentTank();



        }
    }
}
