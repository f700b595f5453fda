/*
 * Builds and runs the shop screen. Each time it is enabled, it rebuilds the tank and ball lists
 * from PlatfromController's ShopData, fills the currency and booster labels from prefs through
 * UIManager, and opens either the tank tab or the IAP tab. The four Select methods switch which
 * pane and which tab highlight are visible, and many of their branches depend on the cohort string
 * from VoodooSauce. PurchaseNewSkin opens UIManager's unlock panel for tank index 8 and wires its
 * button to a TankBox found by its position in tankContainer, so it relies on the child order that
 * OnEnable built. The booster handlers buy through ShopController, then read counts and prices
 * again, so this screen and UIManager's labels show the same values.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class ShopManager : MonoBehaviour {
    public Transform iapPanel;
    public float iapPanelY;
    public float paddingleft;
    public float spacingx;
    public float spacingY;
    /// <summary>
    /// Set in Awake. If more than one ShopManager is alive, the last one to wake is the one held
    /// here. OnEnable and PurchaseNewSkin reach fields through it.
    /// </summary>
    public static ShopManager _instance;

    public Transform tankContainer;
    public Transform ballContainer;
    public Transform selectedTank;
    public Transform unSelectedTank;
    public Transform selectedBall;
    public Transform unSelectedBall;
    public Transform selectedBooster;
    public Transform unSelectedBooster;
    public Transform selectShop;
    public Transform unSelctShop;
    public Text totalPoints;
    public Text totalCoins;
    public Text priceOfGems;
    public Transform iAPbutton;
    public Transform boosterScreen;
    public Transform powerBoosterCheckmark;
    public Transform speedBoosterCheckmark;
    public Transform pointsBoostercheckmark;
    public Text numberOfPowerBooster;
    public Text numberOfSpeedBooster;
    public Text numberOfPointsBooster;
    public Text priceOfPowerBooster;
    public Text priceOfSpeedBooster;
    public Text priceOfPointsBooster;

    /// <summary>
    /// Prefabs cloned by OnEnable: tankBox once per tank, tankSkinBox once per skin, tankEmptyBox
    /// for padding and ballBox once per ball. The tank, skin and ball prefabs must carry the
    /// TankBox, TankSkinBox and BallBox components that the loops read.
    /// </summary>
    public GameObject tankBox;
    public GameObject ballBox;
    public GameObject tankSkinBox;
    public GameObject tankEmptyBox;
    /// <summary>
    /// Counts the boxes added to tankContainer for the current tank: 1 for its TankBox plus 1 per
    /// skin. It is reset for each tank and is only used to decide how many empty boxes to append.
    /// </summary>
    int tankChildCuneter;

    /// <summary>
    /// Unity calls Awake before OnEnable on the same object, so _instance is already set when
    /// OnEnable reads _instance.totalCoins.
    /// </summary>
    void Awake () {
        _instance = this;
    }
    void OnEnable() {

        // The totalCoins label shows the totalGems pref, abbreviated by UIManager.GetAbreviation.
        _instance.totalCoins.text = (UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString())));
        // Only the IAPWithOutExtralife and ThreeGrps cohorts get a booster tab. Every other cohort
        // has both booster tab images hidden.
        if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            unSelectedBooster.gameObject.SetActive(true);
            UIManager._instance.ballUnlockPanel = UIManager._instance.ballUnlockPanel2;
        }
        else
        {
            unSelectedBooster.gameObject.SetActive(false);
            selectedBooster.gameObject.SetActive(false);
        }
        if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            // These cohorts leave OnEnable with ballUnlockPanel3 as UIManager's unlock panel, the
            // same panel that PurchaseNewSkin selects.
            UIManager._instance.ballUnlockPanel = UIManager._instance.ballUnlockPanel3;
            // Each booster checkmark shows only while that booster's stored count is above zero. A
            // count of zero or below hides it.
            if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPowerBooster.ToString()) > 0)
            {
                powerBoosterCheckmark.transform.gameObject.SetActive(true);
            }
            else
            {
                powerBoosterCheckmark.transform.gameObject.SetActive(false);
            }


            if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfSpeedBooster.ToString()) > 0)
            {
                speedBoosterCheckmark.transform.gameObject.SetActive(true);
            }
            else
            {
                speedBoosterCheckmark.transform.gameObject.SetActive(false);
            }


            if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPointsBooster.ToString()) > 0)
            {
                pointsBoostercheckmark.transform.gameObject.SetActive(true);
            }
            else
            {
                pointsBoostercheckmark.transform.gameObject.SetActive(false);
            }
        }

        // Unity's Destroy waits until the end of the frame, so childCount does not shrink during
        // this loop and every old child is visited. The old children stay in the hierarchy, ahead
        // of the new boxes, until then.
        for (int i = 0; i < tankContainer.childCount; i++)
        {
            Destroy(tankContainer.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < ballContainer.childCount; i++)
        {
            Destroy(ballContainer.transform.GetChild(i).gameObject);
        }
        // Tank 
        for (int i = 0; i < PlatfromController._instance.ShopData.numberOfTank.Length; i++)
        {
            // Each tank adds one TankBox, then one TankSkinBox for each entry in its tankNewSkins,
            // then empty padding boxes. Each box gets its index before CheckCurrentTank runs.
            GameObject _box = Instantiate(tankBox);
            _box.transform.GetComponent<TankBox>().currentTank = i;
            _box.transform.SetParent(tankContainer);
            _box.transform.GetComponent<TankBox>().tankImage.sprite = PlatfromController._instance.ShopData.numberOfTank[i].tankSkin;
            _box.transform.GetComponent<TankBox>().abiltiyName.text = PlatfromController._instance.ShopData.numberOfTank[i].abiltyName;
            _box.transform.GetComponent<TankBox>().purchaseUsingIAP = PlatfromController._instance.ShopData.numberOfTank[i].purchaseUsingIAP;
            _box.transform.GetComponent<TankBox>().iapPrice.text = PlatfromController._instance.ShopData.numberOfTank[i].realprice;
            // SetParent keeps the world transform by default, so the local scale is reset to one
            // after parenting.
            _box.transform.localScale = Vector3.one;
            _box.transform.GetComponent<TankBox>().CheckCurrentTank(i);
            // For the two IAP cohorts this only toggles iAPbutton, the same way on every pass: it
            // stays shown until a TankAbiUnlock8 key exists, whatever the key's value. Other
            // cohorts instead hide any tank flagged purchaseUsingIAP until that key exists.
            if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                if (!PlayerPrefs.HasKey("TankAbiUnlock8"))
                {
                    iAPbutton.transform.gameObject.SetActive(true);
                }
                else
                {
                    iAPbutton.transform.gameObject.SetActive(false);
                }
            }
            else if (_box.transform.GetComponent<TankBox>().purchaseUsingIAP && !PlayerPrefs.HasKey("TankAbiUnlock8"))
            {
                _box.gameObject.SetActive(false);
            }      
           


            tankChildCuneter = 1;
            // new tank colored

            for (int j = 0; j < PlatfromController._instance.ShopData.numberOfTank[i].tankNewSkins.Length; j++)
            {
                // currentParentTank and currentSkinNumber are set before CheckCurrentTank(i, j)
                // runs, and that call receives the same pair.
                GameObject _colorTank = Instantiate(tankSkinBox);
                _colorTank.transform.GetComponent<TankSkinBox>().currentParentTank = i;
                _colorTank.transform.GetComponent<TankSkinBox>().currentSkinNumber = j;
                _colorTank.transform.SetParent(tankContainer);
                _colorTank.transform.GetComponent<TankSkinBox>().tankImage.sprite = PlatfromController._instance.ShopData.numberOfTank[i].tankNewSkins[j].tankSkin;
                _colorTank.transform.GetComponent<TankSkinBox>().CheckCurrentTank(i,j);
                _colorTank.transform.localScale = Vector3.one;

                tankChildCuneter++;
            }

            // Pads this tank's group to a multiple of three: a remainder of 1 adds 2 boxes, 2 adds
            // 1 and 0 adds none. Example: a tank with 3 skins gives tankChildCuneter 4, remainder
            // 1, so 2 empty boxes are added for 6 in all. A tank with 2 skins gives 3 and no
            // padding.
            int emptyConunter = tankChildCuneter % 3;
            if (tankChildCuneter % 3 == 1)
            {
                emptyConunter = 2;
            }
            else if (tankChildCuneter % 3 == 2)
            {
                emptyConunter = 1;
            }
            for (int j = 0; j < emptyConunter; j++)
            {
                GameObject _emptyBox = Instantiate(tankEmptyBox);
                _emptyBox.transform.SetParent(tankContainer);
                _emptyBox.transform.localScale = Vector3.one;
            }

        }
        // One more empty box goes after all tank groups. PurchaseNewSkin counts back from the end
        // of tankContainer, so its lookup includes this trailing box.
        GameObject _emptyBox2 = Instantiate(tankEmptyBox);
        _emptyBox2.transform.SetParent(tankContainer);
        _emptyBox2.transform.localScale = Vector3.one;


        // Ball 
        
        for (int i = 0; i < PlatfromController._instance.ShopData.ballShopData.Length; i++)
        {

            // Ball boxes go straight into ballContainer with no padding. The sprite is replaced
            // only when ballSkin is set, while ballColor is always applied as the tint.
            GameObject _box = Instantiate(ballBox);
            _box.transform.GetComponent<BallBox>().currentBall = i;
            _box.transform.GetComponent<BallBox>().CheckCurrentBall(i);
            _box.transform.SetParent(ballContainer);
            if (PlatfromController._instance.ShopData.ballShopData[i].ballSkin != null)
            {
                _box.transform.GetComponent<BallBox>().ballSkin.sprite = PlatfromController._instance.ShopData.ballShopData[i].ballSkin;
            }
            _box.transform.GetComponent<BallBox>().ballSkin.color = PlatfromController._instance.ShopData.ballShopData[i].ballColor;
            _box.transform.localScale = Vector3.one;

        }
       

        // totalPoints shows the totalCoin pref. Abbreviated text longer than three characters gets
        // the smaller font, so a five-character string uses 67 while a three-character one keeps
        // 78.
        totalPoints.text = (UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString())));
        string pointsText = totalPoints.text;
        if (pointsText.Length > 3)
        {
            totalPoints.fontSize = 67;
        }
        else
        {
            totalPoints.fontSize = 78;
        }
        // UIManager.iapScreen picks the starting tab: the IAP shop when it is true, the tank list
        // otherwise.
        if (!UIManager._instance.iapScreen)
        {
            SelectTank();
        }
        else
        {
            SelectIAPShop();
        }
        // Booster counts come straight from prefs. Prices come from ShopController and are
        // abbreviated. These run after the tab is chosen and do not depend on the cohort.
        numberOfPowerBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPowerBooster.ToString()).ToString();
        priceOfPowerBooster.text = UIManager._instance.GetAbreviation(ShopController._instance.GetPowerBoosterprice());

        numberOfSpeedBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfSpeedBooster.ToString()).ToString();
        priceOfSpeedBooster.text = UIManager._instance.GetAbreviation(ShopController._instance.GetSpeedBoosterprice());

        numberOfPointsBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPointsBooster.ToString()).ToString();
        priceOfPointsBooster.text = UIManager._instance.GetAbreviation(ShopController._instance.GetPointsBoosterprice());
    }

	/// <summary>
	/// Only the two IAP cohorts get the in-game unlock panel for tank index 8. Any other cohort
	/// goes straight to a store purchase of UIManager.newTankproductID in the else branch.
	/// </summary>
	public void PurchaseNewSkin()
    {
        if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                UIManager._instance.ballUnlockPanel = UIManager._instance.ballUnlockPanel3;
            }
            UIManager._instance.ballUnlockPanel.SetActive(true);

            // The panel is reused, so its layout is set again on every open: the purchase button
            // moves to (0, -150), and the or-image, description and slider are hidden.
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -150, 0);
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().orImage.gameObject.SetActive(false);
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.gameObject.SetActive(false);
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.gameObject.SetActive(false);

            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().description.text = PlatfromController._instance.ShopData.numberOfTank[8].Description;
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().number = 8;
            // The progress label reads "(current/target)", using the pref named by tank 8's
            // tankUnlockMission and its missionUnlockNumber. With 3 of 10 done it shows "(3/10)".
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().currentprogress.text = "(" + UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[8].tankUnlockMission.ToString()).ToString() + "/" + PlatfromController._instance.ShopData.numberOfTank[8].missionUnlockNumber + ")";

            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().SetNow();
            // Both operands are cast to float, so 3 of 10 gives 0.3 instead of the integer result
            // 0. This value is set after SetNow.
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().silder.value = (float)(UIManager._instance.GetPlayerPrefsValue(PlatfromController._instance.ShopData.numberOfTank[8].tankUnlockMission.ToString())) / (float)PlatfromController._instance.ShopData.numberOfTank[8].missionUnlockNumber;

            // ThreeGrps buys with gems in the next block, as IAPWithOutExtralife does: the label
            // shows coinPrice and the button runs BuyTankGems. The listeners of earlier opens are
            // removed first.
            UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.RemoveAllListeners();
            if (VoodooSauce.GetPlayerCohort() == "SkinWithPoints")
            {
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(true);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().totalGems.text = PlatfromController._instance.ShopData.numberOfTank[8].tankprice.ToString();
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.AddListener(_instance.tankContainer.GetChild(_instance.tankContainer.childCount - 4).transform.GetComponent<TankBox>().BuyTank);
            }       
            if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
            {
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.gameObject.SetActive(true);
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().totalGems.text = PlatfromController._instance.ShopData.numberOfTank[8].coinPrice.ToString();
                // The listener is BuyTankGems on the child four from the end of tankContainer.
                // Which box that is depends on the order OnEnable built: the last tank's boxes,
                // its padding, then the trailing empty box. That child must carry a TankBox.
                UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>().purchasebttn.onClick.AddListener(_instance.tankContainer.GetChild(_instance.tankContainer.childCount - 4).transform.GetComponent<TankBox>().BuyTankGems);
            }
        }  
        else
        {
			// Cohorts outside the two IAP groups buy the new tank through VoodooSauce's store
			// purchase instead of the panel.
			VoodooSauce.Purchase (UIManager._instance.newTankproductID);
        }
    }
    /// <summary>
    /// Shows the tank pane, two levels above tankContainer, and hides the ball pane and booster
    /// screen. For the two IAP cohorts it also resets the booster and shop tabs to unselected and
    /// calls UIManager.SetObjectDeactiveIAPPAnle.
    /// </summary>
    public void SelectTank()
    {
        selectedTank.gameObject.SetActive(true);
        unSelectedBall.gameObject.SetActive(true);
        selectedBall.gameObject.SetActive(false);
        if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            selectedBooster.gameObject.SetActive(false);
            unSelectedBooster.gameObject.SetActive(true);
            selectShop.gameObject.SetActive(false);
            unSelctShop.gameObject.SetActive(true);

            UIManager._instance.SetObjectDeactiveIAPPAnle();
        }
        ballContainer.parent.parent.gameObject.SetActive(false);
        tankContainer.parent.parent.gameObject.SetActive(true);
        boosterScreen.gameObject.SetActive(false);
        // The tank tab is the only one that can show iAPbutton: for these three cohorts, only
        // while no TankAbiUnlock8 key exists. The other three Select methods hide it for the same
        // cohorts.
        if ( VoodooSauce.GetPlayerCohort() == "New #$&*" || VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            if (!PlayerPrefs.HasKey("TankAbiUnlock8"))
            {
                iAPbutton.transform.gameObject.SetActive(true);
            }
            else
            {
                iAPbutton.transform.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Mirrors SelectTank for the ball pane. Here the tab reset and the SetObjectDeactiveIAPPAnle
    /// call also run for the third cohort string, not only for the two IAP cohorts.
    /// </summary>
    public void SelectBall()
    {
        selectedTank.gameObject.SetActive(false);
        unSelectedTank.gameObject.SetActive(true);
        selectedBall.gameObject.SetActive(true);
        if (VoodooSauce.GetPlayerCohort() == "New #$&*" || VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            selectedBooster.gameObject.SetActive(false);
            unSelectedBooster.gameObject.SetActive(true);
            selectShop.gameObject.SetActive(false);
            unSelctShop.gameObject.SetActive(true);

            UIManager._instance.SetObjectDeactiveIAPPAnle();
        }
        ballContainer.parent.parent.gameObject.SetActive(true);
        tankContainer.parent.parent.gameObject.SetActive(false);
        boosterScreen.gameObject.SetActive(false);
        if (VoodooSauce.GetPlayerCohort() == "New #$&*" || VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            iAPbutton.transform.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Hides both list panes and shows boosterScreen in every cohort. The booster tab highlight and
    /// the shop tab reset apply only to the two IAP cohorts.
    /// </summary>
    public void SelectBooster()
    {
        selectedTank.gameObject.SetActive(false);
        unSelectedBall.gameObject.SetActive(true);
        unSelectedTank.gameObject.SetActive(true);
        selectedBall.gameObject.SetActive(false);
        if ( VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            selectedBooster.gameObject.SetActive(true);
            selectShop.gameObject.SetActive(false);
            unSelctShop.gameObject.SetActive(true);
            UIManager._instance.SetObjectDeactiveIAPPAnle();
        }
        ballContainer.parent.parent.gameObject.SetActive(false);
        tankContainer.parent.parent.gameObject.SetActive(false);
        boosterScreen.gameObject.SetActive(true);
        if (VoodooSauce.GetPlayerCohort() == "New #$&*" || VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            iAPbutton.transform.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides all three panes of this screen. For the two IAP cohorts it highlights the shop tab and
    /// leaves the display to UIManager.OpenIAPMore.
    /// </summary>
    public void SelectIAPShop()
    {
        selectedTank.gameObject.SetActive(false);
        unSelectedBall.gameObject.SetActive(true);
        unSelectedTank.gameObject.SetActive(true);
        selectedBall.gameObject.SetActive(false);
        if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            unSelectedBooster.gameObject.SetActive(true);
            selectedBooster.gameObject.SetActive(false);
            selectShop.gameObject.SetActive(true);

            UIManager._instance.OpenIAPMore();
        }
        ballContainer.parent.parent.gameObject.SetActive(false);
        tankContainer.parent.parent.gameObject.SetActive(false);
        boosterScreen.gameObject.SetActive(false);
        if (VoodooSauce.GetPlayerCohort() == "New #$&*" || VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife" || VoodooSauce.GetPlayerCohort() == "ThreeGrps")
        {
            iAPbutton.transform.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The purchase runs first, so the count and price read afterwards include it. The new count is
    /// written both to this screen and to UIManager's own power booster label.
    /// </summary>
    public void OnClickPurchasePowerBooster()
    {
        ShopController._instance.PurchasePowerBooster();
        numberOfPowerBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPowerBooster.ToString()).ToString();
        priceOfPowerBooster.text = UIManager._instance.GetAbreviation(ShopController._instance.GetPowerBoosterprice());
        UIManager._instance.numberOfPowerBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPowerBooster.ToString()).ToString();

    }

    /// <summary>
    /// Same order as the power booster handler: buy, then read the speed booster count and price
    /// again for this screen and UIManager's label.
    /// </summary>
    public void OnClickPurchaseSpeedBooster()
    {
        ShopController._instance.PurchaseSpeedBooster();

        numberOfSpeedBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfSpeedBooster.ToString()).ToString();
        priceOfSpeedBooster.text = UIManager._instance.GetAbreviation(ShopController._instance.GetSpeedBoosterprice());

        UIManager._instance.numberofSpeedBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfSpeedBooster.ToString()).ToString();
    }
    /// <summary>
    /// Same order as the other two handlers, for points boosters, through
    /// ShopController.PurchasePonintsBooster.
    /// </summary>
    public void OnClickPurchasePointsBooster()
    {
        ShopController._instance.PurchasePonintsBooster();

        numberOfPointsBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPointsBooster.ToString()).ToString();
        priceOfPointsBooster.text = UIManager._instance.GetAbreviation(ShopController._instance.GetPointsBoosterprice());

        UIManager._instance.numberOfPointsBooster.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPointsBooster.ToString()).ToString();
    }
  }
