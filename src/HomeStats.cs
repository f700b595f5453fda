/*
 * Works out the player's ball rate and power from their stored upgrade levels, then writes the
 * results into PlatfromController and two on-screen labels. Each stat's bonus is a sum over every
 * level below the stored one. For each of those levels it adds the increment of every range in the
 * lazily loaded ballData that contains that level. SetValue runs on Start and can be called again
 * later; it calls NextValue only in one cohort, to fill the preview labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeStats : MonoBehaviour
{
    /// <summary>
    /// Reassigned on every OnEnable, so it points at the most recently enabled instance.
    /// </summary>
    public static HomeStats _instance;
    public Text firetext, powertext,firetextNxt,powertextnxt;
    BallData _ballData;
    public BallData ballData
    {
        get
        {
            // Loaded on first access, with the cohort picking the Resources folder. If the load
            // fails or the asset is not a BallData, the field stays null and the load is tried
            // again on the next access.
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
   
    private void OnEnable()
    {
        _instance = this;
      
    }

    void Start()
    {
        SetValue();
    }

    public void SetValue()
    {
        long powerLevel = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString());
     
        float powerIncrease = 0;
        // Every range is checked inclusively for each level, so overlapping ranges both add.
        // Example: power level 3 with ranges 0–1 (+0.5) and 2–10 (+1) gives 0.5 + 0.5 + 1 = 2.0;
        // level 0 gives no bonus.
        for (int i = 0; i < powerLevel; i++)
        {
            for (int j = 0; j < ballData.levellistPower.Length; j++)
            {
                if (i >= ballData.levellistPower[j].minlevelNumber && i <= ballData.levellistPower[j].MaxlevelNumber)
                {
                    powerIncrease += ballData.levellistPower[j].powerIncreseBy;
                }
            }
        }
        long rateLevel = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString());
        float rateIncrese = 0;

        for (int i = 0; i < rateLevel; i++)
        {
            for (int j = 0; j < ballData.levellistSpeed.Length; j++)
            {
                if (i >= ballData.levellistSpeed[j].minlevelNumber && i <= ballData.levellistSpeed[j].MaxlevelNumber)
                {
                    rateIncrese += ballData.levellistSpeed[j].rateIncreseBy;
                }
            }
        }

        // The base values come from UIManager's ballData, not this component's. The same totals go
        // to the current, start and backup fields.
        PlatfromController._instance.ballRate = UIManager._instance.ballData.startBallRate + rateIncrese;

        PlatfromController._instance.currentPower = UIManager._instance.ballData.startBallPower + powerIncrease;
        PlatfromController._instance.startBallRate = UIManager._instance.ballData.startBallRate + rateIncrese;
        PlatfromController._instance.startBallPower = UIManager._instance.ballData.startBallPower + powerIncrease;
        PlatfromController._instance.startBallRateBackUp = UIManager._instance.ballData.startBallRate + rateIncrese;
        PlatfromController._instance.startBallPowerBackUp = UIManager._instance.ballData.startBallPower + powerIncrease;
        firetext.text = PlatfromController._instance.ballRate.ToString("F1");
        powertext.text = PlatfromController._instance.currentPower.ToString("F1");

        // Runs only in the "AutoUpgrade A" cohort and only when the preview label is assigned.
        if(VoodooSauce.GetPlayerCohort() =="AutoUpgrade A" && firetextNxt)
        {
            NextValue();
        }
    }
    public void NextValue()
    {
        // Counts one level past the stored power level.
        long powerLevel = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString()) + 1;

        float powerIncrease = 0;
        for (int i = 0; i < powerLevel; i++)
        {
            for (int j = 0; j < ballData.levellistPower.Length; j++)
            {
                if (i >= ballData.levellistPower[j].minlevelNumber && i <= ballData.levellistPower[j].MaxlevelNumber)
                {
                    powerIncrease += ballData.levellistPower[j].powerIncreseBy;
                }
            }
        }
        long rateLevel = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString());
        float rateIncrese = 0;

        // Runs two levels past the stored rate level, so rateLevel 1 sums levels 0 to 2.
        for (int i = 0; i < rateLevel + 2; i++)
        {
            for (int j = 0; j < ballData.levellistSpeed.Length; j++)
            {
                if (i >= ballData.levellistSpeed[j].minlevelNumber && i <= ballData.levellistSpeed[j].MaxlevelNumber)
                {
                    rateIncrese += ballData.levellistSpeed[j].rateIncreseBy;
                }
            }
        }
        // Shows only the summed increments, without the start values, to two decimals.
        firetextNxt.text = rateIncrese.ToString("F2");
        powertextnxt.text = powerIncrease.ToString("F2");

    }
}
