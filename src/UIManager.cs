/*
 * Drives the game's menu and overlay UI. It seeds first-run save data, switches screens and
 * panels, builds store buttons from level data, and spends coins on power and fire-rate upgrades.
 * Saved numbers go through SetPlayerPrefsValue and GetPlayerPrefsValue, which keep them in
 * PlayerPrefs as encrypted strings; flags such as Sound, Vib and the unlock markers are plain
 * PlayerPrefs integers. Many branches depend on the player cohort string from VoodooSauce, which
 * picks the ball data asset, the shop screen object and the stats panel variant. A static
 * _instance, set in Awake, gives access to this component, and the empty OnThis method works as a
 * 0.34 s cooldown marker through Invoke and IsInvoking.
 */
using System;
using PaperPlaneTools;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
	public Transform threeModelD;

	public Transform twoModelD;

	public Transform threeDPlane;

	public Transform gdpr;

	public Transform pausePanel;

	public Text numberOfPowerBooster;

	public Text numberofSpeedBooster;

	public Text numberOfPointsBooster;

	public Text offlineEarningText;

	public Text gemsToGiveGamePlay;

	public Text totalGemsHomescreen;

	public string newTankproductID;

	public Slider levelprogressSlider;

	public Text reachlevelText;

	/// <summary>
	/// Assigned in Awake, so when several of these components exist, the last one to wake is the
	/// one the static points to.
	/// </summary>
	public static UIManager _instance;

	public Transform lifepurchasebttn;

	public Transform lifeGivebttn;

	public Transform moreIAP;

	public Transform iapPanel;

	public Transform iapContain;

	public Transform offVibration;

	public Transform onVibration;

	public Transform blinkEffect;

	public Transform bonusCheckmark;

	public Transform bounsText;

	public Transform levelText;

	public Transform bossUnlockNotificationpanel;

	public Transform notificationObect;

	public Transform notificationSkin;

	public Transform connectingPanel;

	public Transform equiBttn;

	public Transform shopNotibttn;

	public Transform bannerBg;

	public Transform crossPromo;

	public Transform homeScreenPromoPos;

	public Transform GameoverpromoPos;

	public Transform offlineEarnigpanel;

	public Transform gemsInGamePlay;

	public Transform gemsCotain;

	public Transform poinstbttnslected;

	public Transform gemsbttnselected;

	public Transform poinstbttnUNslected;

	public Transform gemsbttnUNselected;

	public string IOSLeaderBoardkey;

	public GameObject gameOver;

	public GameObject pause;

	public GameObject homeScreen;

	public GameObject gamePlay;

	public GameObject offsound;

	public GameObject onSound;

	public GameObject modeSelection;

	public GameObject tutorialScreen;

	public GameObject bounsScreen;

	public GameObject extraGamelife;

	public GameObject panelGameOver;

	public GameObject ballUnlockPanel;

	public GameObject tutorial;

	public GameObject colorTest;

	public GameObject shopScreen;

	public GameObject iapGameobjectPreab;

	public GameObject shopScreenIAP;

	public GameObject ballUnlockPanel2;

	public GameObject gemsGameObject;

	public GameObject shopScreenNewIAP;

	public GameObject ballUnlockPanel3;

	public Text highScoreNumber;

	public Text highScoreText;

	public Text yourScoreNumber;

	public Text numberofBalls;

	public Text recordtext;

	public Text totalCoin;

	public Text playerScoretext;

	public Text tutorialtext;

	public string rateURL;

	public Text tutorialText;

	public Text showTimer;

	public GameObject _ballBox;

	public GameObject _ball;

	/// <summary>
	/// One-based index of the tutorial page being shown. The matching sprite is
	/// tutorialSprite[currentSeletedTutorila - 1].
	/// </summary>
	private int currentSeletedTutorila = 1;

	/// <summary>
	/// Cache behind the ballData property. It stays null until the first read loads an asset from
	/// Resources.
	/// </summary>
	private BallData _ballData;

	/// <summary>
	/// Static, so this value is shared by every instance and outlives scene reloads. Start,
	/// VibrationON and VibrationOFF keep it in step with the Vib preference, where 0 means
	/// vibration is on.
	/// </summary>
	public static bool isVibration = true;

	/// <summary>
	/// 0 selects bounce mode and 1 selects flappy mode. The bounceDown element is shown only for 0.
	/// </summary>
	public static int ModeSelected;

	public static bool gameStarted;

	public static bool doneTutorial;

	public static bool firstgame;

	public bool tankScreen;

	public bool boosterscreen;

	public bool iapScreen;

	[HideInInspector]
	public bool settingIN;

	[HideInInspector]
	public bool boosterIN;

	private string leaderboardID;

	private float timer;

	private static Color32 colorValue;

	public Transform bounceDown;

	public Transform NextButtun;

	public Transform BackButtun;

	public Transform shopFirstfront;

	public Transform settingON;

	public Transform settingOff;

	public Transform statsPanel;

	public Transform nextLevelButton;

	public Transform unlockTank;

	public Transform statsPanellevel;

	public Transform coinBox;

	public Transform character;

	public Transform comingSoonButton;

	public Transform newScoreImage;

	public Transform Staspanel;

	public Transform stastPanleALL;

	public Transform statsPanelABUI;

	public Transform statsPanelABUIIcon;

	public Transform newTankbttn;

	public Transform shopbttn;

	public Transform settingButton;

	public Transform boosterButton;

	public Transform stastAB;

	public Transform statsOld;

	private bool checkgdr;

	/// <summary>
	/// Open or closed state of the settingON panel, flipped by OnSettingOpen.
	/// </summary>
	private bool settingOpen;

	public Image tutorialImage;

	public Image upSpike;

	public Image downSpike;

	public SpriteRenderer playerSprite;

	public Transform shopNotification;

	public Sprite[] tutorialSprite;

	public Transform[] tutorialHands;

	private bool started;

	private void Awake()
	{
		// Must be set before the first-run block below, because that block calls methods through
		// _instance.
		_instance = this;
		Debug.unityLogger.logEnabled = false;
		// A missing totalCoin key is treated as a first launch, and all starting save values are
		// written at that point. Keys written with SetPlayerPrefsValue are encrypted strings and
		// must be read back with GetPlayerPrefsValue. Keys written with SetInt must be read back
		// with GetInt.
		if (!PlayerPrefs.HasKey(GamePlayerPrefs.totalCoin.ToString()))
		{
			firstgame = true;
			// Reading ballData here triggers the cohort-based asset load, so the starting coin
			// amount comes from whichever BallData asset the cohort selects.
			SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), ballData.startingCoin);
			_instance.SetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString(), PlatfromController.score.ToString());
			_instance.SetPlayerPrefsValue("Ball0", "1");
			SetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString(), "1");
			SetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString(), "1");
			PlayerPrefs.SetInt("CreteBonusPattern", 0);
			PlayerPrefs.SetInt("SkipThisLevel", -1);
			PlayerPrefs.SetInt("TankAbility", 0);
			// Index 0 of each unlock list starts unlocked. This is why the shop notification loops
			// begin at 1.
			PlayerPrefs.SetInt("TankAbiUnlock0", 1);
			PlayerPrefs.SetInt("TankAbiUnlockNewSkins0", 1);
			PlayerPrefs.SetInt("SelectCurrentTank", 0);
			PlayerPrefs.SetInt("BallAbiUnlock0", 1);
			PlayerPrefs.SetInt("SelectCurrentBall", 0);
			SetPlayerPrefsValue(GamePlayerPrefs.totalShopCoin.ToString(), "0");
			PlayerPrefs.SetInt("Vib", 0);
			SetPlayerPrefsValue("EasyGame", "0");
			PlayerPrefs.SetInt(GamePlayerPrefs.Gamelevelprogress.ToString(), 0);
		}
		// Checked outside the first-run block so that existing saves also receive this key.
		if (!PlayerPrefs.HasKey("newSkinSelect"))
		{
			PlayerPrefs.SetInt("newSkinSelect", 0);
		}
		_instance.homeScreen.SetActive(false);
	}

	public void ClikOnGDPR()
	{
		VoodooSauce.ShowGDPRSettings(null);
	}

	/// <summary>
	/// Shows the gems tab and hides the points tab. Each tab's visible root is the grandparent of
	/// its button container. The selected and unselected button images are swapped to match.
	/// </summary>
	public void SelectGems()
	{
		gemsCotain.transform.parent.parent.gameObject.SetActive(true);
		iapContain.transform.parent.parent.gameObject.SetActive(false);
		gemsbttnselected.transform.gameObject.SetActive(true);
		poinstbttnslected.transform.gameObject.SetActive(false);
		gemsbttnUNselected.transform.gameObject.SetActive(false);
		poinstbttnUNslected.transform.gameObject.SetActive(true);
	}

	public void SelectPoints()
	{
		gemsCotain.transform.parent.parent.gameObject.SetActive(false);
		iapContain.transform.parent.parent.gameObject.SetActive(true);
		gemsbttnselected.transform.gameObject.SetActive(false);
		poinstbttnslected.transform.gameObject.SetActive(true);
		gemsbttnUNselected.transform.gameObject.SetActive(true);
		poinstbttnUNslected.transform.gameObject.SetActive(false);
	}

	public void ShowHomeScreenCrosspromo()
	{
		Invoke("WaitShowHome", 0f);
	}

	/// <summary>
	/// Collects offline earnings at 1x. The Out animation starts first, and OfflinePanel
	/// deactivates the panel 0.23 s later so the animation has time to play.
	/// </summary>
	public void OnOfflineEarning()
	{
		Time.timeScale = 1f;
		_instance.offlineEarnigpanel.transform.GetComponent<Animator>().Play("Out");
		long totalCoins = _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString());
		totalCoins += SpinTimerManager.Instance.totalEarn;
		_instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), totalCoins.ToString());
		Invoke("OfflinePanel", 0.23f);
	}

	/// <summary>
	/// Rewarded-video version of OnOfflineEarning. Coins are added only when the callback reports
	/// the video was watched, and totalEarn is doubled. For example, totalEarn 500 adds 1000 coins.
	/// </summary>
	public void OnOfflineVideoEarning()
	{
		VoodooSauce.ShowRewardedVideo(delegate(bool watched)
		{
			if (watched)
			{
				Time.timeScale = 1f;
				_instance.offlineEarnigpanel.transform.GetComponent<Animator>().Play("Out");
				long totalCoins = _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString());
				totalCoins += SpinTimerManager.Instance.totalEarn * 2;
				_instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), totalCoins.ToString());
				Invoke("OfflinePanel", 0.23f);
			}
		});
	}

	/// <summary>
	/// Runs after the offline panel's Out animation. If a game-over screen is showing while an
	/// ExtraLifeManager exists, it brings the game-over cross promo back.
	/// </summary>
	private void OfflinePanel()
	{
		_instance.offlineEarnigpanel.gameObject.SetActive(false);
		if (ExtraLifeManager._instance)
		{
			if (_instance.gameOver.gameObject.activeInHierarchy)
			{
				ShowGameOverCrosspromo();
			}
		}
	}

	private void WaitShowHome()
	{
	}

	public void ShowGameOverCrosspromo()
	{
		Invoke("WaitShowGameover", 0f);
	}

	/// <summary>
	/// Moves the promo's first child onto the game-over anchor before asking the SDK to display the
	/// cross promo.
	/// </summary>
	private void WaitShowGameover()
	{
		crossPromo.gameObject.SetActive(true);
		crossPromo.GetChild(0).transform.GetComponent<RectTransform>().position = GameoverpromoPos.transform.GetComponent<RectTransform>().position;
		VoodooSauce.ShowCrossPromo(null, null);
	}

	public void HideCrosspromo()
	{
		VoodooSauce.HideCrossPromo();
		crossPromo.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each call flips settingIN and plays the matching In or Out animation on the settings button.
	/// </summary>
	public void PlaySettingIN()
	{
		if (!settingIN)
		{
			settingIN = true;
			settingButton.transform.GetComponent<Animator>().Play("IN");
		}
		else
		{
			settingIN = false;
			settingButton.transform.GetComponent<Animator>().Play("Out");
		}
	}

	/// <summary>
	/// Flips the booster menu like PlaySettingIN. It also reloads the three booster counts from
	/// encrypted prefs on every call, whether opening or closing.
	/// </summary>
	public void PlayBoosterIN()
	{
		if (!boosterIN)
		{
			boosterIN = true;
			boosterButton.transform.GetComponent<Animator>().Play("IN");
		}
		else
		{
			boosterIN = false;
			boosterButton.transform.GetComponent<Animator>().Play("Out");
		}
		numberOfPowerBooster.text = _instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPowerBooster.ToString()).ToString();
		numberofSpeedBooster.text = _instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfSpeedBooster.ToString()).ToString();
		numberOfPointsBooster.text = _instance.GetPlayerPrefsValue(GamePlayerPrefs.NumberOfPointsBooster.ToString()).ToString();
	}

	/// <summary>
	/// Closes the IAP panel and destroys every generated button, so the next OpenLifeIAP or
	/// OpenIAPMore rebuilds the lists. Unity's Destroy takes effect at the end of the frame, so
	/// childCount does not shrink while these loops index by position.
	/// </summary>
	public void SetObjectDeactiveIAPPAnle()
	{
		iapPanel.gameObject.SetActive(false);
		for (int i = 0; i < iapContain.childCount; i++)
		{
			Destroy(iapContain.transform.GetChild(i).gameObject);
		}
		for (int j = 0; j < gemsCotain.childCount; j++)
		{
			Destroy(gemsCotain.transform.GetChild(j).gameObject);
		}
	}

	/// <summary>
	/// Fills iapContain with one button per life pack. The "fewer than 2 children" guard stops a
	/// second call from adding duplicates while earlier buttons still exist.
	/// </summary>
	public void OpenLifeIAP()
	{
		iapPanel.gameObject.SetActive(true);
		if (iapContain.childCount < 2)
		{
			for (int i = 0; i < PlatfromController._instance.levelSystemData.numberOfIapOfLife.Length; i++)
			{
				GameObject lifeButton = Instantiate(iapGameobjectPreab);
				// SetParent keeps the world transform by default, so the scale is reset to one
				// below to undo any scaling from the container.
				lifeButton.transform.SetParent(iapContain);
				lifeButton.transform.SetAsLastSibling();
				lifeButton.GetComponent<PointButton>().porductID = PlatfromController._instance.levelSystemData.numberOfIapOfLife[i].PackProductID;
				lifeButton.GetComponent<PointButton>().pricetext.text = PlatfromController._instance.levelSystemData.numberOfIapOfLife[i].PackPrice;
				lifeButton.GetComponent<PointButton>().packName.text = PlatfromController._instance.levelSystemData.numberOfIapOfLife[i].packName;
				lifeButton.GetComponent<PointButton>().gameObject.transform.GetComponent<Image>().sprite = PlatfromController._instance.levelSystemData.numberOfIapOfLife[i].packImage;
				lifeButton.GetComponent<PointButton>().packNumber = i;
				lifeButton.transform.localScale = Vector3.one;
			}
		}
	}

	/// <summary>
	/// Opens the store on the points tab and fills both lists. The gems list comes from numberOfIap
	/// and the points list from numberOfpoints. Packs marked tabForVideoads get no price or name;
	/// they are shown with their image only when a rewarded video is available and are hidden
	/// otherwise.
	/// </summary>
	public void OpenIAPMore()
	{
		SelectPoints();
		iapPanel.gameObject.SetActive(true);
		if (gemsCotain.childCount < 2)
		{
			for (int i = 0; i < PlatfromController._instance.levelSystemData.numberOfIap.Length; i++)
			{
				GameObject gemsButton = Instantiate(gemsGameObject);
				gemsButton.transform.SetParent(gemsCotain);
				gemsButton.transform.SetAsLastSibling();
				gemsButton.GetComponent<PointButton>().videoAdsPack = PlatfromController._instance.levelSystemData.numberOfIap[i].tabForVideoads;
				gemsButton.GetComponent<PointButton>().porductID = PlatfromController._instance.levelSystemData.numberOfIap[i].PackProductID;
				if (!PlatfromController._instance.levelSystemData.numberOfIap[i].tabForVideoads)
				{
					gemsButton.GetComponent<PointButton>().pricetext.text = PlatfromController._instance.levelSystemData.numberOfIap[i].PackPrice;
					gemsButton.GetComponent<PointButton>().packName.text = PlatfromController._instance.levelSystemData.numberOfIap[i].packName;
					gemsButton.GetComponent<PointButton>().gameObject.transform.GetComponent<Image>().sprite = PlatfromController._instance.levelSystemData.numberOfIap[i].packImage;
				}
				else if (VoodooSauce.IsRewardedVideoAvailable())
				{
					gemsButton.GetComponent<PointButton>().gameObject.transform.GetComponent<Image>().sprite = PlatfromController._instance.levelSystemData.numberOfIap[i].packImage;
				}
				else
				{
					gemsButton.gameObject.SetActive(false);
				}
				gemsButton.GetComponent<PointButton>().packNumber = i;
				gemsButton.GetComponent<PointButton>().pointstext.text = PlatfromController._instance.levelSystemData.numberOfIap[i].CoinsTOGiveToThisPack.ToString();
				gemsButton.transform.localScale = Vector3.one;
			}
		}
		// iapContain is shared with OpenLifeIAP. Whichever method fills it first keeps its buttons
		// until SetObjectDeactiveIAPPAnle clears the container.
		if (iapContain.childCount >= 2)
		{
			return;
		}
		for (int j = 0; j < PlatfromController._instance.levelSystemData.numberOfpoints.Length; j++)
		{
			GameObject pointsButton = Instantiate(iapGameobjectPreab);
			pointsButton.transform.SetParent(iapContain);
			pointsButton.transform.SetAsLastSibling();
			pointsButton.GetComponent<PointButton>().videoAdsPack = PlatfromController._instance.levelSystemData.numberOfpoints[j].tabForVideoads;
			pointsButton.GetComponent<PointButton>().porductID = PlatfromController._instance.levelSystemData.numberOfpoints[j].PackProductID;
			if (!PlatfromController._instance.levelSystemData.numberOfpoints[j].tabForVideoads)
			{
				// Points packs show their coin price, while gem packs above show a store price
				// string.
				pointsButton.GetComponent<PointButton>().pricetext.text = PlatfromController._instance.levelSystemData.numberOfpoints[j].packCoinsprice.ToString();
				pointsButton.GetComponent<PointButton>().packName.text = PlatfromController._instance.levelSystemData.numberOfpoints[j].packName;
				pointsButton.GetComponent<PointButton>().gameObject.transform.GetComponent<Image>().sprite = PlatfromController._instance.levelSystemData.numberOfpoints[j].packImage;
			}
			else if (VoodooSauce.IsRewardedVideoAvailable())
			{
				pointsButton.GetComponent<PointButton>().gameObject.transform.GetComponent<Image>().sprite = PlatfromController._instance.levelSystemData.numberOfpoints[j].packImage;
			}
			else
			{
				pointsButton.gameObject.SetActive(false);
			}
			pointsButton.GetComponent<PointButton>().packNumber = j;
			pointsButton.GetComponent<PointButton>().pointstext.text = PlatfromController._instance.levelSystemData.numberOfpoints[j].PointsGiveToThisPack.ToString();
			pointsButton.transform.localScale = Vector3.one;
		}
	}

	public void NotificationCheck()
	{
	}

	/// <summary>
	/// Decides whether the shop badge is shown. The badge starts hidden and any qualifying tank
	/// turns it on.
	/// </summary>
	public void CheckShopnotification()
	{
		shopNotification.transform.gameObject.SetActive(false);
		// In the "Shop by purchase" cohort, a tank qualifies when it is still locked (no
		// TankAbiUnlock key) and the stored coins cover its price.
		if (VoodooSauce.GetPlayerCohort() == "Shop by purchase")
		{
			for (int i = 1; i < PlatfromController._instance.ShopData.numberOfTank.Length; i++)
			{
				if (PlayerPrefs.HasKey("TankAbiUnlock" + i))
				{
					continue;
				}
				if (GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) >= PlatfromController._instance.ShopData.numberOfTank[i].tankprice)
				{
					shopNotification.transform.gameObject.SetActive(true);
				}
			}
			return;
		}
		// In other cohorts, a tank qualifies when it is unlocked but has no SelectCurrentTank key
		// for its index.
		for (int j = 1; j < PlatfromController._instance.ShopData.numberOfTank.Length; j++)
		{
			if (PlayerPrefs.HasKey("TankAbiUnlock" + j) && !PlayerPrefs.HasKey("SelectCurrentTank" + j))
			{
				shopNotification.transform.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Counts decimal digits by repeated division by 10. For example, 4567 gives 4. Zero and
	/// negative values give 0.
	/// </summary>
	private int GetNumberOfDigits(long value)
	{
		int digits = 0;
		while (value > 0)
		{
			value /= 10L;
			digits++;
		}
		return digits;
	}

	/// <summary>
	/// Shortens a number to three significant figures or fewer, followed by K, M, B or T. For
	/// example, 12345 has 5 digits; 5 % 3 = 2, so it is divided by 10^3 to give 12.345, which has a
	/// fraction and prints as "12.3K". Values with 1 to 3 digits get divisor 1 and no suffix.
	/// </summary>
	public string GetAbreviation(long value)
	{
		long numberOfDigits = GetNumberOfDigits(value);
		double shortValue;
		string suffix = string.Empty;
		// When the digit count is a multiple of 3, subtracting digits % 3 would divide by
		// 10^digits and leave 0.x. Dividing by 10^(digits-3) keeps three leading digits instead.
		// For example, 123456 becomes 123.456, printed as "123.5K".
		if (numberOfDigits % 3 == 0L)
		{
			shortValue = value / Mathf.Pow(10f, numberOfDigits - 3);
			if (Mathf.Pow(10f, numberOfDigits - 3) / 1000f == 1f)
			{
				suffix = "K";
			}
			else if (Mathf.Pow(10f, numberOfDigits - 3) / 1000000f == 1f)
			{
				suffix = "M";
			}
			else if (Mathf.Pow(10f, numberOfDigits - 3) / 1E+09f == 1f)
			{
				suffix = "B";
			}
			else if (Mathf.Pow(10f, numberOfDigits - 3) / 1E+12f == 1f)
			{
				suffix = "T";
			}
		}
		else
		{
			shortValue = value / Mathf.Pow(10f, numberOfDigits - numberOfDigits % 3);
			if (Mathf.Pow(10f, numberOfDigits - numberOfDigits % 3) / 1000f == 1f)
			{
				suffix = "K";
			}
			else if (Mathf.Pow(10f, numberOfDigits - numberOfDigits % 3) / 1000000f == 1f)
			{
				suffix = "M";
			}
			else if (Mathf.Pow(10f, numberOfDigits - numberOfDigits % 3) / 1E+09f == 1f)
			{
				suffix = "B";
			}
			else if (Mathf.Pow(10f, numberOfDigits - numberOfDigits % 3) / 1E+12f == 1f)
			{
				suffix = "T";
			}
		}
		// One decimal place is printed only when the shortened value has a fractional part. 15000
		// becomes "15K", while 1500 becomes "1.5K".
		int decimals = 0;
		if (shortValue % 1.0 > 0.0)
		{
			decimals = 1;
		}
		return shortValue.ToString("F" + decimals) + suffix;
	}

	private void OnEnable()
	{
		_instance.homeScreen.transform.GetComponent<Animator>().Play("IN");
		// The GDPR button is shown only if the SDK callback reports that GDPR applies to this
		// player.
		VoodooSauce.RequestGdprApplicability(delegate(bool see)
		{
			gdpr.gameObject.SetActive(see);
		});
	}

	public void OnSettingButtonColorChange()
	{
	}

	public void OnCOlorCHnageClose()
	{
		colorTest.SetActive(false);
	}

	public void OnLockTankClick()
	{
		statsPanel.gameObject.SetActive(true);
	}

	public void OnStastPanleClose()
	{
		statsPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Flips the settings panel open or closed on each call, tracked by settingOpen.
	/// </summary>
	public void OnSettingOpen()
	{
		if (!settingOpen)
		{
			settingON.gameObject.SetActive(true);
			settingOpen = true;
		}
		else
		{
			settingON.gameObject.SetActive(false);
			settingOpen = false;
		}
	}

	private void Open()
	{
	}

	private void Close()
	{
		settingOff.transform.gameObject.SetActive(true);
		settingON.gameObject.SetActive(false);
	}

	public void SettingClose()
	{
		settingOff.transform.gameObject.SetActive(true);
		settingON.gameObject.SetActive(false);
	}

	/// <summary>
	/// Encrypts the string before storing it. GetPlayerPrefsValue is the matching reader.
	/// </summary>
	public void SetPlayerPrefsValue(string targetString, string value)
	{
		PlayerPrefs.SetString(targetString, EncryptionHandler64.Encrypt(value));
	}

	/// <summary>
	/// Returns the decrypted number, or 0 when the key has never been written. Because of this, a
	/// missing booster count or coin balance reads as zero.
	/// </summary>
	public long GetPlayerPrefsValue(string targetString)
	{
		if (PlayerPrefs.HasKey(targetString))
		{
			return EncryptionHandler64.Decrypt(PlayerPrefs.GetString(targetString));
		}
		return 0L;
	}

	public void PurchaseIAP(string iapID)
	{
		VoodooSauce.Purchase(iapID);
	}

	public void OnTutorialOpen()
	{
		tutorialScreen.SetActive(true);
	}

	/// <summary>
	/// Moves forward one tutorial page, up to page 5. Reaching the last sprite starts the game and
	/// hides Next. For example, on page 4 with five sprites, the counter becomes 5,
	/// tutorialSprite[4] is shown, the label reads "5/5", and StartGame runs.
	/// </summary>
	public void OnNextClick()
	{
		if (currentSeletedTutorila <= 4)
		{
			currentSeletedTutorila++;
			tutorialImage.sprite = tutorialSprite[currentSeletedTutorila - 1];
			BackButtun.gameObject.SetActive(true);
			tutorialText.text = currentSeletedTutorila + "/5";
		}
		if (currentSeletedTutorila == tutorialSprite.Length)
		{
			PlatfromController._instance.StartGame();
			NextButtun.gameObject.SetActive(false);
		}
		if (currentSeletedTutorila == 1)
		{
			BackButtun.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Moves back one page and updates the sprite and the "/5" label the same way. On page 1 the
	/// Back button is hidden.
	/// </summary>
	public void OnBackClicked()
	{
		if (currentSeletedTutorila > 0)
		{
			currentSeletedTutorila--;
			tutorialImage.sprite = tutorialSprite[currentSeletedTutorila - 1];
			NextButtun.gameObject.SetActive(true);
			tutorialText.text = currentSeletedTutorila + "/5";
		}
		if (currentSeletedTutorila == 1)
		{
			BackButtun.gameObject.SetActive(false);
		}
		if (currentSeletedTutorila == tutorialSprite.Length)
		{
			NextButtun.gameObject.SetActive(false);
		}
	}

	public void ONTutorialClosed()
	{
		tutorialScreen.SetActive(false);
	}

	/// <summary>
	/// Loads the cohort's BallData asset on first access and caches it. The "NewPatternSystem"
	/// cohort reads from NewPatterns/BallData, and every other cohort reads from Default/BallData.
	/// </summary>
	public BallData ballData
	{
		get
		{
			if (!_ballData)
			{
				string playerCohort = VoodooSauce.GetPlayerCohort();
				if (VoodooSauce.GetPlayerCohort() == "NewPatternSystem")
				{
					_ballData = Resources.Load("NewPatterns/BallData") as BallData;
				}
				else
				{
					_ballData = Resources.Load("Default/BallData") as BallData;
				}
			}
			return _ballData;
		}
	}

	/// <summary>
	/// Returns from the shop to the home screen. If a game-over screen is also active, its cross
	/// promo is shown again.
	/// </summary>
	public void SetShopDeactive()
	{
		_instance.homeScreen.SetActive(true);
		_instance.shopScreen.SetActive(false);
		playerSprite.gameObject.SetActive(true);
		ShowHomeScreenCrosspromo();
		if (ExtraLifeManager._instance && _instance.gameOver.gameObject.activeInHierarchy)
		{
			ShowGameOverCrosspromo();
		}
	}

	/// <summary>
	/// Opens the plain shop by clearing both booster and IAP flags. SetShopActiveBooster and
	/// SetShopActiveIAP differ only in which flag they set. The IAP variant leaves the home
	/// screen's active state unchanged.
	/// </summary>
	public void SetShopActive()
	{
		boosterscreen = false;
		iapScreen = false;
		HideCrosspromo();
		_instance.homeScreen.SetActive(false);
		_instance.shopScreen.SetActive(true);
		playerSprite.gameObject.SetActive(false);
	}

	public void SetShopActiveBooster()
	{
		boosterscreen = true;
		iapScreen = false;
		_instance.homeScreen.SetActive(false);
		_instance.shopScreen.SetActive(true);
		playerSprite.gameObject.SetActive(false);
		HideCrosspromo();
	}

	public void SetShopActiveIAP()
	{
		iapScreen = true;
		boosterscreen = false;
		_instance.shopScreen.SetActive(true);
		playerSprite.gameObject.SetActive(false);
		HideCrosspromo();
	}

	/// <summary>
	/// Applies saved settings at startup. A Sound value of 0 means audible and a Vib value of 0
	/// means vibration is on, which is also the default when the key is missing.
	/// </summary>
	private void Start()
	{
		Time.timeScale = PlatfromController._instance.timescale;
		if (PlayerPrefs.GetInt("Sound") == 0)
		{
			AudioListener.volume = 1f;
			offsound.SetActive(false);
			onSound.SetActive(true);
		}
		else
		{
			AudioListener.volume = 0f;
			offsound.SetActive(true);
			onSound.SetActive(false);
		}
		if (PlayerPrefs.GetInt("Vib") == 0)
		{
			offVibration.gameObject.SetActive(false);
			onVibration.gameObject.SetActive(true);
			isVibration = true;
		}
		else
		{
			offVibration.gameObject.SetActive(true);
			onVibration.gameObject.SetActive(false);
			isVibration = false;
		}
		if (ModeSelected == 0)
		{
			bounceDown.gameObject.SetActive(true);
		}
		else
		{
			bounceDown.gameObject.SetActive(false);
		}
		// Starting power and rate are copied from the cohort's BallData into PlatfromController's
		// static fields.
		PlatfromController.simplePower = ballData.startBallPower;
		PlatfromController.simpleRate = ballData.startBallRate;
		// Two IAP cohorts swap the shopScreen reference to another shop object. Every later shop
		// method then toggles that object instead.
		if (VoodooSauce.GetPlayerCohort() == "New #$&*")
		{
			shopScreen = shopScreenIAP;
		}
		else if (VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife")
		{
			shopScreen = shopScreenNewIAP;
		}
	}

	/// <summary>
	/// Hides all three stats panel variants, then shows the one that matches the cohort. Other
	/// cohorts end with all three hidden.
	/// </summary>
	private void CheckStatsPanel()
	{
		statsPanelABUI.gameObject.SetActive(false);
		statsPanelABUIIcon.gameObject.SetActive(false);
		stastPanleALL.gameObject.SetActive(false);
		if (VoodooSauce.GetPlayerCohort() == "New Base With Updated UI")
		{
			statsPanelABUI.gameObject.SetActive(true);
		}
		else if (VoodooSauce.GetPlayerCohort() == "Updated UI & Icon")
		{
			statsPanelABUIIcon.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Opens the stats panel unless OnThis is still pending from a call within the last 0.34 s, or
	/// the existing panel is running FasleObject. The "AutoUpgrade B" cohort uses stastAB; the
	/// others use statsOld, and "AutoUpgrade A" swaps statsOld for statsPanelABUI. The moreIAP
	/// button appears only for the two IAP cohorts.
	/// </summary>
	public void SetStasPanel()
	{
		if (IsInvoking("OnThis"))
		{
			return;
		}
		if (StatsPanel._instance)
		{
			if (StatsPanel._instance.IsInvoking("FasleObject"))
			{
				return;
			}
			Staspanel.gameObject.SetActive(true);
			if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade B")
			{
				stastAB.gameObject.SetActive(true);
				statsOld.gameObject.SetActive(false);
			}
			else
			{
				statsOld.gameObject.SetActive(true);
				stastAB.gameObject.SetActive(false);
				if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade A")
				{
					statsPanelABUI.gameObject.SetActive(true);
					statsOld.gameObject.SetActive(false);
				}
			}
			HideCrosspromo();
			Staspanel.gameObject.transform.GetComponent<Animator>().Play("IN");
			Invoke("OnThis", 0.34f);
			if (VoodooSauce.GetPlayerCohort() == "New #$&*" || VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife")
			{
				moreIAP.transform.gameObject.SetActive(true);
			}
			else
			{
				moreIAP.transform.gameObject.SetActive(false);
			}
		}
		else
		{
			HideCrosspromo();
			Staspanel.gameObject.SetActive(true);
			if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade B")
			{
				stastAB.gameObject.SetActive(true);
				statsOld.gameObject.SetActive(false);
			}
			else
			{
				statsOld.gameObject.SetActive(true);
				stastAB.gameObject.SetActive(false);
				if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade A")
				{
					statsPanelABUI.gameObject.SetActive(true);
					statsOld.gameObject.SetActive(false);
				}
			}
			Staspanel.gameObject.transform.GetComponent<Animator>().Play("IN");
			if (VoodooSauce.GetPlayerCohort() == "New #$&*" || VoodooSauce.GetPlayerCohort() == "IAPWithOutExtralife")
			{
				moreIAP.transform.gameObject.SetActive(true);
			}
			else
			{
				moreIAP.transform.gameObject.SetActive(false);
			}
			Invoke("OnThis", 0.34f);
		}
	}

	/// <summary>
	/// Shows the unlock notification with the equip button. It needs at least one entry in
	/// newBoxSkinUnlockedChild and uses the same 0.34 s OnThis cooldown and FasleObject check as
	/// SetStasPanel.
	/// </summary>
	public void ShowNotificationpanel()
	{
		if (ShopController._instance.newBoxSkinUnlockedChild.Count <= 0 || IsInvoking("OnThis"))
		{
			return;
		}
		if (NotificationPanel._instance)
		{
			if (!NotificationPanel._instance.IsInvoking("FasleObject"))
			{
				bossUnlockNotificationpanel.gameObject.SetActive(true);
				equiBttn.transform.gameObject.SetActive(true);
				shopNotibttn.transform.gameObject.SetActive(false);
				bossUnlockNotificationpanel.gameObject.transform.GetComponent<Animator>().Play("IN");
				Invoke("OnThis", 0.34f);
			}
		}
		else
		{
			equiBttn.transform.gameObject.SetActive(true);
			shopNotibttn.transform.gameObject.SetActive(false);
			bossUnlockNotificationpanel.gameObject.SetActive(true);
			bossUnlockNotificationpanel.gameObject.transform.GetComponent<Animator>().Play("IN");
			Invoke("OnThis", 0.34f);
		}
	}

	/// <summary>
	/// Same as ShowNotificationpanel, except it skips the unlocked-skin count check and shows the
	/// shop button instead of the equip button.
	/// </summary>
	public void ShowNotificationpanelFirstTime()
	{
		if (IsInvoking("OnThis"))
		{
			return;
		}
		if (NotificationPanel._instance)
		{
			if (!NotificationPanel._instance.IsInvoking("FasleObject"))
			{
				bossUnlockNotificationpanel.gameObject.SetActive(true);
				equiBttn.transform.gameObject.SetActive(false);
				shopNotibttn.transform.gameObject.SetActive(true);
				bossUnlockNotificationpanel.gameObject.transform.GetComponent<Animator>().Play("IN");
				Invoke("OnThis", 0.34f);
			}
		}
		else
		{
			equiBttn.transform.gameObject.SetActive(false);
			shopNotibttn.transform.gameObject.SetActive(true);
			bossUnlockNotificationpanel.gameObject.SetActive(true);
			bossUnlockNotificationpanel.gameObject.transform.GetComponent<Animator>().Play("IN");
			Invoke("OnThis", 0.34f);
		}
	}

	/// <summary>
	/// Has no body on purpose. It is scheduled with Invoke so IsInvoking("OnThis") can serve as a
	/// short cooldown flag.
	/// </summary>
	public void OnThis()
	{
	}

	/// <summary>
	/// Buys one power level. The price is the sum of priceIncreseby for every level i from 0 to the
	/// current level minus 1, counted once per range containing i. For example, with one range 0–9
	/// at 10 and a current level of 3, the price is 30. Overlapping ranges add together.
	/// </summary>
	public void NextLevelPower()
	{
		long powerLevel = _instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString());
		long price = 0L;
		for (int i = 0; i < powerLevel; i++)
		{
			for (int j = 0; j < ballData.levellistPower.Length; j++)
			{
				if (i >= ballData.levellistPower[j].minlevelNumber && i <= ballData.levellistPower[j].MaxlevelNumber)
				{
					price += ballData.levellistPower[j].priceIncreseby;
					Debug.LogError("value" + ballData.levellistPower[j].priceIncreseby);
				}
			}
		}
		// When the coins cover the price, it deducts them, increments the level, plays feedback,
		// sets CreteBonusPattern and reports progress to the tank unlock mission. The stats panel
		// is refreshed whether or not the purchase succeeds.
		if (price <= _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()))
		{
			long coinsLeft = _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) - price;
			_instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), coinsLeft.ToString());
			StatsPanel._instance.totalPoints.text = _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()).ToString();
			long nextLevel = _instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString()) + 1;
			SetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString(), nextLevel.ToString());
			SoundManager._instance.levelUp.Play();
			StatsPanel._instance.powerLevelNumberText.GetComponent<Animator>().Play("IN");
			PlayerPrefs.SetInt("CreteBonusPattern", 1);
			ShopController._instance.Setprogrees(TankUnlockMission.PowerUpgradeLevel, 1L);
		}
		StatsPanel._instance.SetStastPanel();
	}

	/// <summary>
	/// Buys one fire-rate level. priceSum is built like the power price but over levellistSpeed.
	/// </summary>
	public void NextLevelRate()
	{
		long rateLevel = _instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString());
		float rateIncrease = 0f;
		long price = 0L;
		long priceSum = 0L;
		for (int i = 0; i < rateLevel; i++)
		{
			for (int j = 0; j < ballData.levellistSpeed.Length; j++)
			{
				if (i >= ballData.levellistSpeed[j].minlevelNumber && i <= ballData.levellistSpeed[j].MaxlevelNumber)
				{
					priceSum += ballData.levellistSpeed[j].priceIncreseby;
					Debug.LogError("value" + ballData.levellistSpeed[j].priceIncreseby);
				}
			}
		}
		// The price takes priceSum when the stored rate level lies inside a speed range.
		for (int k = 0; k < ballData.levellistSpeed.Length; k++)
		{
			if (_instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) >= ballData.levellistSpeed[k].minlevelNumber && _instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) <= ballData.levellistSpeed[k].MaxlevelNumber)
			{
				rateIncrease = (float)(_instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) - 1) * ballData.levellistSpeed[k].rateIncreseBy;
				price = priceSum;
			}
		}
		if (price <= _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()))
		{
			long coinsLeft = _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) - price;
			_instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), coinsLeft.ToString());
			StatsPanel._instance.totalPoints.text = _instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()).ToString();
			long nextLevel = _instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) + 1;
			SetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString(), nextLevel.ToString());
			SoundManager._instance.levelUp.Play();
			StatsPanel._instance.fireRateLevelNumberText.GetComponent<Animator>().Play("IN");
			PlayerPrefs.SetInt("CreteBonusPattern", 1);
			ShopController._instance.Setprogrees(TankUnlockMission.SpeedUpgradeLevel, 1L);
		}
		StatsPanel._instance.SetStastPanel();
	}

	/// <summary>
	/// Freezes the game with timeScale 0 and swaps the gameplay UI for the pause UI.
	/// </summary>
	public void PauseGame()
	{
		Time.timeScale = 0f;
		gamePlay.SetActive(false);
		_instance.playerScoretext.transform.gameObject.SetActive(false);
		pause.SetActive(true);
	}

	/// <summary>
	/// Resumes at the controller's configured timescale rather than 1.
	/// </summary>
	public void ContinuePlay()
	{
		Time.timeScale = PlatfromController._instance.timescale;
		gamePlay.SetActive(true);
		pause.SetActive(false);
		_instance.playerScoretext.transform.gameObject.SetActive(true);
		_instance.playerScoretext.transform.GetComponent<Animator>().Play("IN");
	}

	/// <summary>
	/// Mutes the game despite its name. It stores Sound = 1, which Start also reads as muted.
	/// </summary>
	public void Soundon()
	{
		offsound.SetActive(true);
		onSound.SetActive(false);
		PlayerPrefs.SetInt("Sound", 1);
		AudioListener.volume = 0f;
	}

	/// <summary>
	/// Unmutes the game by storing Sound = 0 and setting full volume.
	/// </summary>
	public void SoundOff()
	{
		offsound.SetActive(false);
		onSound.SetActive(true);
		PlayerPrefs.SetInt("Sound", 0);
		AudioListener.volume = 1f;
	}

	/// <summary>
	/// Turns vibration off despite its name. It stores Vib = 1 and clears isVibration.
	/// </summary>
	public void VibrationON()
	{
		offVibration.gameObject.SetActive(true);
		onVibration.gameObject.SetActive(false);
		PlayerPrefs.SetInt("Vib", 1);
		isVibration = false;
	}

	/// <summary>
	/// Turns vibration on and vibrates once as feedback.
	/// </summary>
	public void VibrationOFF()
	{
		offVibration.gameObject.SetActive(false);
		onVibration.gameObject.SetActive(true);
		PlayerPrefs.SetInt("Vib", 0);
		Handheld.Vibrate();
		isVibration = true;
	}

	public void OpenFB()
	{
		Application.OpenURL(_instance.ballData.FBlink);
	}

	/// <summary>
	/// Builds the store page URL for this app's identifier through RateBox and opens it.
	/// </summary>
	public void OpenRateUrl()
	{
		Application.OpenURL(RateBox.GetStoreUrl(string.Empty, Application.identifier));
	}

	/// <summary>
	/// Submits the saved high score before opening the platform leaderboard UI.
	/// </summary>
	public void ShowLeaderBoard()
	{
		PostScoreOnLeaderBoard(_instance.GetPlayerPrefsValue(GamePlayerPrefs.highScore.ToString()));
		Social.ShowLeaderboardUI();
	}

	public void PostScoreOnLeaderBoard(long myScore)
	{
		leaderboardID = _instance.IOSLeaderBoardkey;
	}

	public void OnHelpClick()
	{
		PlatfromController._instance._tutorialStarted = true;
		PlatfromController._instance.StartGame();
	}

	/// <summary>
	/// Resets timeScale to 1 before starting from the home screen, then clears
	/// PlatfromController.startFrompLay one second later.
	/// </summary>
	public void OnHomeScreen()
	{
		Time.timeScale = 1f;
		PlatfromController._instance.FromHomeStartGame();
		Invoke("WaitForStart", 1f);
	}

	private void WaitForStart()
	{
		PlatfromController.startFrompLay = false;
	}

	public void CloseModeScreen()
	{
		modeSelection.SetActive(false);
		homeScreen.SetActive(true);
	}

	public void ShowShopScreen()
	{
		shopScreen.SetActive(true);
		firstgame = false;
	}

	/// <summary>
	/// Selects bounce mode (0) and returns to the home screen with the bounceDown element visible,
	/// matching what Start does for mode 0.
	/// </summary>
	public void BounceMode()
	{
		ModeSelected = 0;
		modeSelection.SetActive(false);
		homeScreen.SetActive(true);
		bounceDown.gameObject.SetActive(true);
	}

	public void ModeScreenAvtive()
	{
		modeSelection.SetActive(true);
		homeScreen.SetActive(false);
	}

	/// <summary>
	/// Selects flappy mode (1) and returns to the home screen with bounceDown hidden.
	/// </summary>
	public void FlappyMode()
	{
		ModeSelected = 1;
		modeSelection.SetActive(false);
		homeScreen.SetActive(true);
		bounceDown.gameObject.SetActive(false);
	}

	public void RemoveAds()
	{
	}

	public void On1stInapp()
	{
	}

	public void On2ndInapp()
	{
	}

	public void On3rdInapp()
	{
	}

	public void ShowBounsScreen()
	{
		bounsScreen.SetActive(true);
	}

	public void CloseBounsScreen()
	{
		bounsScreen.SetActive(false);
	}

	public void ChangColor()
	{
		if (!started)
		{
			started = true;
		}
	}

	/// <summary>
	/// Handles the Escape key, which is also the Android back button, on key release. On Android,
	/// the activity is sent to the background through JNI moveTaskToBack(true) so the app keeps
	/// running. On other platforms the application quits.
	/// </summary>
	private void Update()
	{
		if (!Input.GetKeyUp(KeyCode.Escape))
		{
			return;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaObject currentActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call<bool>("moveTaskToBack", new object[1]
			{
				true
			});
		}
		else
		{
			Application.Quit();
		}
	}
}
