/*
 * Runs one tank entry in the shop list. Picking an unlocked tank saves it as the current choice,
 * updates the player sprite and makes every sibling entry redraw through CheckCurrentTank. Picking
 * a locked tank fills the shared unlock panel with mission progress and a purchase button whose
 * action depends on the player cohort. BuyTank and BuyTankGems spend coins or gems from
 * PlayerPrefs, mark the tank as unlocked and run the same sibling refresh. PlayerPrefs holds the
 * shared state: a "TankAbiUnlock" plus index key marks ownership, and "SelectCurrentTank" holds
 * the chosen index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class TankBox : MonoBehaviour
{
    public Image tankImage;
    public Text abiltiyName;
    public Text priceOfTank;
    public Text iapPrice;
    public Transform pricebttn;
    public Transform checkmark;
    public Transform itemLockPanel;
    /// <summary>
    /// Index into ShopData.numberOfTank. CheckCurrentTank overwrites it with this entry's position
    /// among its TankBox siblings, so the hierarchy order decides which tank a box stands for.
    /// </summary>
    public int currentTank;
    public bool purchaseUsingIAP;
    /// <summary>
    /// Counters for the sibling walk: the parent counter numbers TankBox entries in order, and the
    /// child counter numbers the TankSkinBox entries that follow each one.
    /// </summary>
    private int tankparentSkinIncemrent;
    private int tankChildSkinIncemrent;
    /// <summary>
    /// Coin and gem prices cached by CheckCurrentTank. BuyTank and BuyTankGems read these fields
    /// instead of ShopData, so a box must be refreshed before it can be bought.
    /// </summary>
    private long currentTankprice, currentTankGems;

    /// <summary>
    /// Entry point when the player taps this tank: an owned tank becomes the selection, and an
    /// unowned one opens the unlock panel.
    /// </summary>
    public void SelectCurrentTank()
    {
        // Numbering of siblings must start from 0 so that each TankBox's index matches its
        // ShopData slot.
        tankChildSkinIncemrent = 0;
        tankparentSkinIncemrent = 0;
        // The key only has to exist; ownership is not read from its stored value.
        if (PlayerPrefs.HasKey("TankAbiUnlock" + currentTank.ToString()))
        {
            PlayerPrefs.SetInt("SelectCurrentTank", currentTank);
            PlayerPrefs.SetString("SelectCurrentTankNewSkin", currentTank.ToString());
            PlayerPrefs.SetInt("newSkinSelect", 0);
            if (PlayerPrefs.GetInt("newSkinSelect") == 0)
            {
                // The sprite is looked up through the stored selection index, which was written
                // just above as currentTank.
                UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;
            }
            // With siblings ordered TankBox, skin, skin, TankBox, skin, the tanks get 0 and 1 and
            // the skins get (0,0), (0,1) and (1,0). A skin entry placed before any TankBox would
            // be handed parent index -1.
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                if (transform.parent.GetChild(i).transform.GetComponent<TankBox>())
                {
                    transform.parent.GetChild(i).transform.GetComponent<TankBox>().CheckCurrentTank(tankparentSkinIncemrent);
                    tankparentSkinIncemrent++;
                    tankChildSkinIncemrent = 0;
                }
                else if (transform.parent.GetChild(i).transform.GetComponent<TankSkinBox>())
                {
                    transform.parent.GetChild(i).transform.GetComponent<TankSkinBox>().CheckCurrentTank(tankparentSkinIncemrent - 1, tankChildSkinIncemrent);
                    tankChildSkinIncemrent++;
                }
            }
            // A per-tank key is written alongside the global selection before the shop
            // notification check runs.
            PlayerPrefs.SetInt("SelectCurrentTank" + currentTank.ToString(), currentTank);
            UIManager._instance.CheckShopnotification();
        }
        else

        {
            // For these cohorts the panel reference on UIManager is replaced permanently, so later
            // openers also use ballUnlockPanel3.
            if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                UIManager._instance.ballUnlockPanel = UIManager._instance.ballUnlockPanel3;

            }
            // Every open first restores the full layout (divider image, description, slider,
            // button at y -117). The tank 8 branch below then hides parts of it.
            UIManager._instance.ballUnlockPanel.SetActive(true);
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().orImage.gameObject.SetActive(true);
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.gameObject.SetActive(true);
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.gameObject.SetActive(true);
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -117, 0);
            // The button is shared by every unlock panel opener, so the listeners of earlier opens
            // are removed before this tank's purchase is added.
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.RemoveAllListeners();

            // Every tank except index 8 shows mission progress and keeps the purchase button
            // hidden until a cohort block below shows it again.
            if (currentTank != 8)
            {
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.text = GetDescriptionText();

                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().number = currentTank;
                // Shows "(progress/target)". For example, 3 missions done out of 10 gives
                // "(3/10)", and the slider on the next lines gets 3/10 = 0.3.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().currentprogress.text = "(" + UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[currentTank].tankUnlockMission.ToString()).ToString() + "/" + PlatfromController._instance.ShopData.numberOfTank[currentTank].missionUnlockNumber + ")";
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().SetNow();
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.value = (float)UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[currentTank].tankUnlockMission.ToString()) / (float)PlatfromController._instance.ShopData.numberOfTank[currentTank].missionUnlockNumber;
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(false);
            }
            else
            {
                // Tank 8 has no mission, so only the purchase button remains, moved down to y
                // -150.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().orImage.gameObject.SetActive(false);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.gameObject.SetActive(false);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.gameObject.SetActive(false);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -150, 0);

            }
            // Points cohort: the label shows tankprice and the button spends coins through
            // BuyTank.
            if (VoodooSauce.GetPlayerCohort() == "SkinWithPoints")
            {
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(true);

                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().totalGems.text = UIManager._instance.GetAbreviation(PlatfromController._instance.ShopData.numberOfTank[currentTank].tankprice);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.AddListener(BuyTank);

            }
            // "ThreeGrps" buys with gems: the label shows the gem price (coinPrice) and the
            // button runs BuyTankGems.
            if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(true);

                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().totalGems.text = UIManager._instance.GetAbreviation(PlatfromController._instance.ShopData.numberOfTank[currentTank].coinPrice);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.AddListener(BuyTankGems);

            }

        }

    }
    /// <summary>
    /// Replaces every "*x" in the tank's description with its missionUnlockNumber. For a target of
    /// 10, "reach *x" becomes "reach 10". Text without the token comes back unchanged.
    /// </summary>
    public string GetDescriptionText()
    {
        string unlockDescription = PlatfromController._instance.ShopData.numberOfTank[currentTank].Description;
        string descriptionText = string.Empty;
        descriptionText = unlockDescription.Replace("*x", PlatfromController._instance.ShopData.numberOfTank[currentTank].missionUnlockNumber.ToString());

        return descriptionText;
    }
    /// <summary>
    /// Redraws this entry as tank number tankNumber. It is called on every TankBox sibling after a
    /// selection or purchase, and it also caches the prices the buy methods need.
    /// </summary>
    public void CheckCurrentTank(int tankNumber)
    {
        // The default state is locked, with no price button. Only the owned branch below unlocks
        // it.
        pricebttn.gameObject.SetActive(false);
        itemLockPanel.gameObject.SetActive(true);
        if (tankNumber < PlatfromController._instance.ShopData.numberOfTank.Length)
        {
            priceOfTank.text = UIManager._instance.GetAbreviation(PlatfromController._instance.ShopData.numberOfTank[tankNumber].tankprice);
            currentTankprice = PlatfromController._instance.ShopData.numberOfTank[tankNumber].tankprice;

        }
        // The gem price is read outside the length check above, so tankNumber must be a valid
        // index here.
        currentTankGems = PlatfromController._instance.ShopData.numberOfTank[tankNumber].coinPrice;
        currentTank = tankNumber;
        // Owned tanks drop the lock overlay and the IAP price label.
        if (PlayerPrefs.HasKey("TankAbiUnlock" + currentTank.ToString()))
        {
            pricebttn.gameObject.SetActive(false);
            itemLockPanel.gameObject.SetActive(false);
            PlayerPrefs.SetInt("SelectCurrentTank" + currentTank.ToString(), currentTank);
            UIManager._instance.CheckShopnotification();
            iapPrice.transform.gameObject.SetActive(false);

        }
        else if (PlatfromController._instance.ShopData.numberOfTank[tankNumber].BuyUsingPoints)
        {
            // Both cohort branches and the final else leave the same state, lock shown and price
            // button hidden, so an unowned tank always appears locked here.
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
        // PlayerPrefs.GetInt returns 0 for a missing key, so tank 0 gets the checkmark before any
        // selection has been saved.
        if (PlayerPrefs.GetInt("SelectCurrentTank") == tankNumber)
        {
            checkmark.transform.gameObject.SetActive(true);
            pricebttn.gameObject.SetActive(false);
            PlayerPrefs.SetInt("newSkinSelect", 0);
        }
        else
        {
            checkmark.transform.gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// Coin purchase wired to the unlock panel's button. If the tank is already owned, it falls
    /// through to a plain selection.
    /// </summary>
    public void BuyTank()
    {
        if (!PlayerPrefs.HasKey("TankAbiUnlock" + currentTank.ToString()))//!purchased
        {
            // With too few coins nothing happens; there is no message or state change.
            if (currentTankprice <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()))
            {
                // For example, a balance of 500 and a price of 300 leave 200, which is stored back
                // as a string.
                long coinsLeft = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) - currentTankprice;
                SoundManager._instance.levelUp.Play();
                UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), coinsLeft.ToString());
                ShopManager._instance.totalPoints.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()));
                // The unlock key is written before the sibling refresh so that CheckCurrentTank
                // sees this tank as owned.
                PlayerPrefs.SetInt("TankAbiUnlock" + currentTank.ToString(), 1);
                pricebttn.gameObject.SetActive(false);
                checkmark.gameObject.SetActive(true);
                PlayerPrefs.SetInt("SelectCurrentTank", currentTank);
                PlayerPrefs.SetInt("SelectCurrentTank" + currentTank.ToString(), currentTank);
                UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;
                // Same sibling numbering as in SelectCurrentTank. The counters are not reset here,
                // so the walk starts from their current values.
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    if (transform.parent.GetChild(i).transform.GetComponent<TankBox>())
                    {
                        transform.parent.GetChild(i).transform.GetComponent<TankBox>().CheckCurrentTank(tankparentSkinIncemrent);
                        tankparentSkinIncemrent++;
                        tankChildSkinIncemrent = 0;

                    }
                    else if (transform.parent.GetChild(i).transform.GetComponent<TankSkinBox>())
                    {
                        transform.parent.GetChild(i).transform.GetComponent<TankSkinBox>().CheckCurrentTank(tankparentSkinIncemrent - 1, tankChildSkinIncemrent);
                        tankChildSkinIncemrent++;

                    }
                }
                UIManager._instance.CheckShopnotification();
                string totalAbriviation = ShopManager._instance.totalPoints.text;
                // Labels longer than 3 characters get the smaller font size. A 4-character label
                // gets 67, and "200" gets 78.
                if (totalAbriviation.Length > 3)
                {
                    ShopManager._instance.totalPoints.fontSize = 67;
                }
                else
                {
                    ShopManager._instance.totalPoints.fontSize = 78;

                }
                // Called on the shared unlock panel after the purchase is finished.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().ONClickOnit();
            }
        }
        else
        {
            SelectCurrentTank();
        }
    }
    /// <summary>
    /// Gem version of BuyTank, charged against the totalGems balance with the gem price cached by
    /// CheckCurrentTank.
    /// </summary>
    public void BuyTankGems()
    {
        if (!PlayerPrefs.HasKey("TankAbiUnlock" + currentTank.ToString()))//!purchased
        {
            // With too few gems nothing happens.
            if (currentTankGems <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()))
            {
                // Remaining gems are computed from the stored balance and saved before any UI
                // update.
                long gemsLeft = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()) - currentTankGems;
                SoundManager._instance.levelUp.Play();
                UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString(), gemsLeft.ToString());
                // The gem balance is written into totalCoins, the label whose font size is set below.
                ShopManager._instance.totalCoins.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()));
                // The tank is marked owned and selected with the same keys as a coin purchase.
                PlayerPrefs.SetInt("TankAbiUnlock" + currentTank.ToString(), 1);
                pricebttn.gameObject.SetActive(false);
                checkmark.gameObject.SetActive(true);
                PlayerPrefs.SetInt("SelectCurrentTank", currentTank);
                PlayerPrefs.SetInt("SelectCurrentTank" + currentTank.ToString(), currentTank);
                UIManager._instance.playerSprite.sprite = PlatfromController._instance.ShopData.numberOfTank[PlayerPrefs.GetInt("SelectCurrentTank")].tankSkin;
                // Numbering of siblings works as in BuyTank.
                for (int i = 0; i < transform.parent.childCount; i++)
                {
                    if (transform.parent.GetChild(i).transform.GetComponent<TankBox>())
                    {
                        transform.parent.GetChild(i).transform.GetComponent<TankBox>().CheckCurrentTank(tankparentSkinIncemrent);
                        tankparentSkinIncemrent++;
                        tankChildSkinIncemrent = 0;

                    }
                    else if (transform.parent.GetChild(i).transform.GetComponent<TankSkinBox>())
                    {
                        transform.parent.GetChild(i).transform.GetComponent<TankSkinBox>().CheckCurrentTank(tankparentSkinIncemrent - 1, tankChildSkinIncemrent);
                        tankChildSkinIncemrent++;

                    }
                }
                UIManager._instance.CheckShopnotification();
                string totalAbriviation = ShopManager._instance.totalCoins.text;
                // Font size is chosen by label length, as in BuyTank.
                if (totalAbriviation.Length > 3)
                {
                    ShopManager._instance.totalCoins.fontSize = 67;
                }
                else
                {
                    ShopManager._instance.totalCoins.fontSize = 78;

                }
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().ONClickOnit();
            }
        }
        else
        {
            SelectCurrentTank();
        }
    }
}
