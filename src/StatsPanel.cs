/*
 * Runs the power and fire-rate upgrade panel. Each upgrade's cost and bonus come from level ranges
 * in a BallData asset; the panel writes the resulting ball power and rate into PlatfromController
 * and shows levels, abbreviated prices, coins and progress sliders. The cost for a level is the
 * sum, over every lower level, of priceIncreseby from each range that contains it, and bonuses are
 * summed the same way. The AutoUpgrade methods spend stored coins when a passed score covers the
 * cost, raise the levels, then redraw through SetStastPanel. Several branches depend on the
 * player's cohort string, and the file also closes the panel and grants pending tank unlocks.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class StatsPanel : MonoBehaviour
{
    /// <summary>
    /// Pairs the thresholds 10^3, 10^6 and 10^9 with the K, M and B suffixes, in ascending key
    /// order.
    /// </summary>
    private static readonly SortedDictionary<float, string> abbrevations = new SortedDictionary<float, string>()
    {
        {1000f,  "K"},
        {1000000f,  "M"},
        {1000000000f,  "B"}
    };


    public Text fireRateLevelNumberText;
    public Text powerLevelNumberText;

    public Text priceTextPower;
    public Text pricetextrate;

    public Text totalPoints;
    public Text currentScore;

    public Transform powerUpbutton;
    public Transform rateUpButton;

    public Slider powerSlider;
    public Slider speedSlider;


    private BallData _ballData;


    public static StatsPanel _instance = null;
    /// <summary>
    /// The NewPatternSystem cohort loads the NewPatterns asset and every other cohort loads the
    /// Default one. The result is cached after the first load.
    /// </summary>
    public BallData ballData
    {
        get
        {
            if (!_ballData)
            {
                string cohort = VoodooSauce.GetPlayerCohort();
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
    void Awake()
    {
        _instance = this;
    }
    /// <summary>
    /// Redrawing needs UIManager, so on enable the panel redraws only once that singleton exists.
    /// Start redraws as well.
    /// </summary>
    void OnEnable()
    {
        _instance = null;
        _instance = this;
        if (UIManager._instance)
        {
            SetStastPanel();
        }
    }

    /// <summary>
    /// Reduces a number to its leading digit group plus a suffix. When the digit count divides by
    /// three, the divisor is 10^(count-3): 123456 has 6 digits and becomes "123.5K". Otherwise the
    /// divisor is 10^(count - count%3): 1234567 has 7 digits and becomes "1.2M". Values under 1000
    /// keep a divisor of 1 and get no suffix, and 0 gives "0".
    /// </summary>
    string GetAbreviation(long value)
    {
        long count = GetNumberOfDigits(value);
        double formattedValue;
        string abbrevation = string.Empty;
        if (count % 3 == 0)
        {
            formattedValue = value / Mathf.Pow(10, count - 3);
            // Only divisors of exactly 10^3, 10^6 or 10^9 get a suffix.
            if ((Mathf.Pow(10, count - 3) / 1000) == 1)
            {
                abbrevation = "K";
            }
            else if ((Mathf.Pow(10, count - 3) / (1000000)) == 1)
            {
                abbrevation = "M";
            }
            else if ((Mathf.Pow(10, count - 3) / (1000000000)) == 1)
            {
                abbrevation = "B";
            }
        }
        else
        {
            formattedValue = value / Mathf.Pow(10, count - count % 3);
            if ((Mathf.Pow(10, count - count % 3) / 1000) == 1)
            {
                abbrevation = "K";
            }
            else if ((Mathf.Pow(10, count - count % 3) / (1000000)) == 1)
            {
                abbrevation = "M";
            }
            else if ((Mathf.Pow(10, count - count % 3) / (1000000000)) == 1)
            {
                abbrevation = "B";
            }
        }
        int decimals = 0;
        // One decimal appears only when there is a fractional part, so 120000 gives "120K".
        if (formattedValue % 1 > 0)
        {
            decimals = 1;
        }
        return formattedValue.ToString("F" + decimals) + abbrevation;
    }

    /// <summary>
    /// Counts digits by repeated division by ten; zero and negative values give 0.
    /// </summary>
    long GetNumberOfDigits(long value)
    {
        long count = 0;
        while (value > 0)
        {
            value = value / 10;   // n = n/10
            count++;
        }
        return count;
    }

    void Start()
    {
        SetStastPanel();
    }
    public long prevValue;
    /// <summary>
    /// Checks only the power cost and, when it passes, raises power and fire rate together, each
    /// reporting progress to its shop mission.
    /// </summary>
    public void AutoUpgradeA(long powerscore)
    {
        long level = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString());
        long price = 0;
        // Example: level 3 with a single range from 0 to 10 priced 50 adds 50 for levels 0, 1 and
        // 2, giving 150. Overlapping ranges each add their price.
        for (int j = 0; j < level; j++)
        {
            for (int i = 0; i < ballData.levellistPower.Length; i++)
            {
                if (j >= ballData.levellistPower[i].minlevelNumber && j <= ballData.levellistPower[i].MaxlevelNumber)
                {
                    price = price + ballData.levellistPower[i].priceIncreseby;
                    Debug.LogError("value" + ballData.levellistPower[i].priceIncreseby);

                }
            }
        }

        // The test uses the passed score, but the price is taken from the stored coin total.
        if (price <= powerscore)
        {
            long Totalvalue = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) - price;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), Totalvalue.ToString());
            _instance.totalPoints.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()).ToString();
            long leveNumber = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString()) + 1;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString(), leveNumber.ToString());
            SoundManager._instance.levelUp.Play();
            _instance.powerLevelNumberText.GetComponent<Animator>().Play("IN");
            PlayerPrefs.SetInt("CreteBonusPattern", 1);
            ShopController._instance.Setprogrees(TankUnlockMission.PowerUpgradeLevel, 1);
            long leveNumberRate = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) + 1;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString(), leveNumberRate.ToString());
            SoundManager._instance.levelUp.Play();
            _instance.fireRateLevelNumberText.GetComponent<Animator>().Play("IN");
            PlayerPrefs.SetInt("CreteBonusPattern", 1);
            ShopController._instance.Setprogrees(TankUnlockMission.SpeedUpgradeLevel, 1);

        }
        SetStastPanel();
    }
    /// <summary>
    /// Upgrades power and fire rate separately, at most one level each per call. It stores what is
    /// left of each passed score after paying as the new totalPower or totalSpeed.
    /// </summary>
    public void AutoUpgrade(long powerscore, long speedScore)
    {
        long level = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString());
        long price = 0;
        for (int j = 0; j < level; j++)
        {
            for (int i = 0; i < ballData.levellistPower.Length; i++)
            {
                if (j >= ballData.levellistPower[i].minlevelNumber && j <= ballData.levellistPower[i].MaxlevelNumber)
                {
                    price = price + ballData.levellistPower[i].priceIncreseby;
                    Debug.LogError("value" + ballData.levellistPower[i].priceIncreseby);

                }
            }
        }

        // Unlike the speed branch below, the power price is used even when no range covers the
        // current level.
        if (price <= powerscore)
        {

            long Totalvalue = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) - price;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), Totalvalue.ToString());
            _instance.totalPoints.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()).ToString();
            long leveNumber = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString()) + 1;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString(), leveNumber.ToString());
            SoundManager._instance.levelUp.Play();
            _instance.powerLevelNumberText.GetComponent<Animator>().Play("IN");
            PlayerPrefs.SetInt("CreteBonusPattern", 1);
            ShopController._instance.Setprogrees(TankUnlockMission.PowerUpgradeLevel, 1);

            // The leftover power score, not the coin total, becomes the stored totalPower; the
            // coins were charged just above.
            long Powervalue = powerscore - price;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalPower.ToString(), Powervalue.ToString());

        }

        // The speed cost is summed in the same way over the fire-rate levels below the current
        // one.
        long rateLevel = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString());
        float priceIncreseValue = 0;
        long Price = 0;
        long RemainingPriceTotal = 0;
        for (int j = 0; j < rateLevel; j++)
        {
            for (int i = 0; i < ballData.levellistSpeed.Length; i++)
            {
                if (j >= ballData.levellistSpeed[i].minlevelNumber && j <= ballData.levellistSpeed[i].MaxlevelNumber)
                {
                    RemainingPriceTotal = RemainingPriceTotal + ballData.levellistSpeed[i].priceIncreseby;
                    Debug.LogError("value" + ballData.levellistSpeed[i].priceIncreseby);

                }
            }
        }

        // Price takes the summed total only when some speed range covers the current rate level.
        // If none does, Price stays 0 and the check below passes.
        for (int i = 0; i < ballData.levellistSpeed.Length; i++)
        {
            if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) >= ballData.levellistSpeed[i].minlevelNumber)

            {
                if (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) <= ballData.levellistSpeed[i].MaxlevelNumber)

                {
                    priceIncreseValue = (((UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) - 1) * (ballData.levellistSpeed[i].rateIncreseBy)));
                    Price = RemainingPriceTotal;

                }
            }
        }

        // The passing speed branch charges coins and raises the rate level by one. Example: a
        // speedScore of 400 against a price of 150 leaves 250 stored as totalSpeed.
        if (Price <= speedScore)
        {
            long Totalvalue = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()) - Price;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), Totalvalue.ToString());
            _instance.totalPoints.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()).ToString();
            long leveNumberRate = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) + 1;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString(), leveNumberRate.ToString());
            SoundManager._instance.levelUp.Play();
            _instance.fireRateLevelNumberText.GetComponent<Animator>().Play("IN");
            PlayerPrefs.SetInt("CreteBonusPattern", 1);
            ShopController._instance.Setprogrees(TankUnlockMission.SpeedUpgradeLevel, 1);
            long Speedvalue = speedScore - Price;
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalSpeed.ToString(), Speedvalue.ToString());

        }


        SetStastPanel();
    }
    /// <summary>
    /// Redraws every label and slider from stored values and pushes the derived ball power and rate
    /// into PlatfromController, so it must run after any change to levels or coins.
    /// </summary>
    public void SetStastPanel()
    {
        totalPoints.text = UIManager._instance.GetAbreviation(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()));
        string coinsText = (totalPoints.text);
        // In the updated-UI cohort, label sizes are left as they are. Otherwise a coin label
        // longer than seven characters drops to size 40 and a shorter one uses 67.
        if (VoodooSauce.GetPlayerCohort() == "New Base With Updated UI")
        {
        }
        else if (coinsText.Length > 7)
        {
            totalPoints.fontSize = 40;
        }
        else
        {
            totalPoints.fontSize = 67;
        }

        // The score gain is shown with a leading plus sign only while the static score is
        // positive.
        if (PlatfromController.score > 0)
        {
            currentScore.gameObject.SetActive(true);
            currentScore.text = "+" + PlatfromController._instance.ShowValueScore();
        }
        else
        {
            currentScore.gameObject.SetActive(false);
        }

        long level = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString());
        float powerBonus = 0;
        // Example: level 3 with one range from 0 to 10 adding 0.5 gives a bonus of 1.5, so a
        // startBallPower of 10 becomes 11.5.
        for (int i = 0; i < level; i++)
        {
            for (int j = 0; j < ballData.levellistPower.Length; j++)
            {
                if (i >= ballData.levellistPower[j].minlevelNumber && i <= ballData.levellistPower[j].MaxlevelNumber)
                {

                    powerBonus = powerBonus + (ballData.levellistPower[j].powerIncreseBy);
                }
            }
        }

        long Price = 0;
        long RemainingPriceTotal = 0;
        for (int j = 0; j < level; j++)
        {
            for (int i = 0; i < ballData.levellistPower.Length; i++)
            {
                if (j >= ballData.levellistPower[i].minlevelNumber && j <= ballData.levellistPower[i].MaxlevelNumber)
                {
                    RemainingPriceTotal = RemainingPriceTotal + ballData.levellistPower[i].priceIncreseby;
                }
            }
        }

        // The shown price takes the cumulative total only if some range covers the current level
        // itself; otherwise it stays 0.
        for (int i = 0; i < ballData.levellistPower.Length; i++)
        {
            if (level >= ballData.levellistPower[i].minlevelNumber && level <= ballData.levellistPower[i].MaxlevelNumber)
            {
                Price = RemainingPriceTotal;
            }

        }

        // Cohort B fills the slider with the stored totalPower against the cumulative price;
        // cohort A uses the coin total. For example, 75 against 150 gives 0.5.
        if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade B")
        {
            powerSlider.value = ((float)(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalPower.ToString())) / (float)(RemainingPriceTotal));
        }
        else if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade A")
        {
            powerSlider.value = ((float)(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString())) / (float)(RemainingPriceTotal));

        }
        // The current, start and backup power all get the same value, so the three match after
        // each redraw.
        PlatfromController._instance.currentPower = ballData.startBallPower + powerBonus;
        PlatfromController._instance.startBallPower = ballData.startBallPower + powerBonus;
        PlatfromController._instance.startBallPowerBackUp = ballData.startBallPower + powerBonus;
        powerLevelNumberText.text = level.ToString();
        priceTextPower.text = (UIManager._instance.GetAbreviation(Price));
        string powerPriceText = (priceTextPower.text);
        // Outside the updated-UI cohort, prices longer than five characters drop to size 17 and
        // shorter ones use 33.
        if (VoodooSauce.GetPlayerCohort() == "New Base With Updated UI")
        {
        }
        else if (powerPriceText.Length > 5)
        {
            priceTextPower.fontSize = 17;
        }
        else
        {
            priceTextPower.fontSize = 33;
        }
        long rateLevel = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString());
        float rateBonus = 0;
        // The running total built here is reset just below. Only rateBonus is kept from
        // this loop.
        for (int i = 0; i < rateLevel; i++)
        {
            for (int j = 0; j < ballData.levellistSpeed.Length; j++)
            {
                if (i >= ballData.levellistSpeed[j].minlevelNumber && i <= ballData.levellistSpeed[j].MaxlevelNumber)
                {
                    RemainingPriceTotal = RemainingPriceTotal + ballData.levellistSpeed[j].priceIncreseby;
                    // rateBonus adds rateIncreseBy over every fire-rate level below the current
                    // one and is added to startBallRate further down.
                    rateBonus = rateBonus + (ballData.levellistSpeed[j].rateIncreseBy);
                }
            }
        }

        Price = 0;
        RemainingPriceTotal = 0;
        for (int j = 0; j < rateLevel; j++)
        {
            for (int i = 0; i < ballData.levellistSpeed.Length; i++)
            {
                if (j >= ballData.levellistSpeed[i].minlevelNumber && j <= ballData.levellistSpeed[i].MaxlevelNumber)
                {
                    RemainingPriceTotal = RemainingPriceTotal + ballData.levellistSpeed[i].priceIncreseby;

                }
            }
        }

        for (int i = 0; i < ballData.levellistSpeed.Length; i++)
        {
            if (rateLevel >= ballData.levellistSpeed[i].minlevelNumber && rateLevel <= ballData.levellistSpeed[i].MaxlevelNumber)
            {
                Price = RemainingPriceTotal;
            }

        }
        // Cohort B divides the stored totalSpeed by the shown price; cohort A divides prevValue by
        // the cumulative speed total.
        if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade B")
        {
            speedSlider.value = ((float)(UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalSpeed.ToString())) / (float)(Price));
        }
        else if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade A")
        {
            speedSlider.value = ((float)(prevValue) / (float)(RemainingPriceTotal));

        }
        PlatfromController._instance.ballRate = ballData.startBallRate + rateBonus;
        PlatfromController._instance.startBallRate = ballData.startBallRate + rateBonus;
        PlatfromController._instance.startBallRateBackUp = ballData.startBallRate + rateBonus;
        fireRateLevelNumberText.text = rateLevel.ToString();
        // In cohort A, the fire-rate label shows the power level plus one instead of the rate
        // level.
        if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade A")
        {
            fireRateLevelNumberText.text = (UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString()) + 1).ToString();
        }
        pricetextrate.text = UIManager._instance.GetAbreviation(Price);
        string ratePriceText = (pricetextrate.text);
        if (VoodooSauce.GetPlayerCohort() == "New Base With Updated UI")
        {
        }
        else if (ratePriceText.Length > 5)
        {
            pricetextrate.fontSize = 17;
        }
        else
        {
            pricetextrate.fontSize = 33;
        }

        // Home-screen stats are refreshed after PlatfromController has received the new power and
        // rate.
        HomeStats._instance.SetValue();
        if (VoodooSauce.GetPlayerCohort() == "AutoUpgrade A")
        {
            // In cohort A, a speed slider that is ahead of the power slider is reset to empty.
            if (powerSlider.value < speedSlider.value)
            {
                speedSlider.value = 0;
            }
        }
    }

    /// <summary>
    /// Closes the panel: it plays Out on the grandparent's Animator and deactivates that
    /// grandparent 0.34 seconds later. The IsInvoking checks skip closing while a close is already
    /// pending or UIManager has OnThis scheduled. The shop notification check runs on every call.
    /// </summary>
    public void SetDeactiveObject()
    {
        if (!IsInvoking("FasleObject"))
        {
            if (!UIManager._instance.IsInvoking("OnThis"))
            {
                this.gameObject.transform.parent.parent.GetComponent<Animator>().Play("Out");
                UIManager._instance.ShowHomeScreenCrosspromo();
                Invoke("FasleObject", 0.34f);
            }
        }
        UIManager._instance.CheckShopnotification();

    }
    public void FasleObject()
    {
        this.gameObject.transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Grants at most one pending tank unlock per call. Slot c is pending when its TankUnlock entry
    /// equals c; the first such slot gives its unlock level, which is saved as lastlevel. The slot
    /// is then overwritten with 100 so it no longer matches, and the counter entry drops by 2.
    /// </summary>
    public void SetSprite()
    {
        long i = 0;
        for (int c = 0; c < ballData.tankUnlocklevelNumbers.Length; c++)
        {
            // HasKey stops a missing slot 0 from matching, since a missing entry reads back as 0.
            if (PlayerPrefs.HasKey("TankUnlock" + c.ToString()))
            {
                if (PlayerPrefs.GetInt("TankUnlock" + c.ToString()) == c)
                {
                    i = ballData.tankUnlocklevelNumbers[c];
                    PlayerPrefs.SetInt("lastlevel", (int)i);
                    Debug.LogError("this" + c + "level" + i);

                    PlayerPrefs.SetInt("TankUnlock" + c.ToString(), 100);

                    int counter = PlayerPrefs.GetInt("counter") - 2;
                    PlayerPrefs.SetInt("counter", counter);
                    if (PlayerPrefs.GetInt("counter") > 0)
                    {
                        Debug.Log(PlayerPrefs.GetInt("counter"));
                    }
                    SoundManager._instance.levelUp.Play();
                    break;
                }
            }
        }


        // A level of 0 means nothing was granted. Otherwise that level becomes the current sprite,
        // and TankNumber is the first index holding that level plus 2: with levels {5, 10, 20},
        // level 10 gives 3.
        if (i > 0)
        {
            PlayerPrefs.SetInt("unlock" + i.ToString(), (int)i);
            PlayerPrefs.SetInt("currentSprite", (int)i);

            for (int c = 0; c < ballData.tankUnlocklevelNumbers.Length; c++)
            {
                if (i == ballData.tankUnlocklevelNumbers[c])
                {
                    PlayerPrefs.SetInt("TankNumber", c + 2);
                    break;
                }
            }
        }


    }
}
