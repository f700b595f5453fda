using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the unlock missions, unlocks tanks and skins at their targets, and sells boosters.
/// </summary>
public class ShopController : MonoBehaviour
{
    public static ShopController _instance;

    /// <summary>
    /// Skins just unlocked, index-aligned (parent tank, skin number); NotificationPanel shows and
    /// clears the first.
    /// </summary>
    public List<int> newBoxSkinUnlockedParent = new List<int>();
    public List<int> newBoxSkinUnlockedChild = new List<int>();

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Adds to a tank mission's counter (saved under the mission's name) and unlocks the tanks
    /// whose target it reaches. The skin missions of the same name count for the selected tank.
    /// </summary>
    public void Setprogrees(TankUnlockMission mission, long amount)
    {
        long count = UIManager._instance.GetPlayerPrefsValue(mission.ToString()) + amount;
        UIManager._instance.SetPlayerPrefsValue(mission.ToString(), count.ToString());
        for (int i = 0; i < PlatfromController._instance.ShopData.numberOfTank.Length; i++)
        {
            if (PlatfromController._instance.ShopData.numberOfTank[i].tankUnlockMission == mission
                && count >= PlatfromController._instance.ShopData.numberOfTank[i].missionUnlockNumber
                && !PlayerPrefs.HasKey("TankAbiUnlock" + i.ToString()))
            {
                PlayerPrefs.SetInt("TankAbiUnlock" + i.ToString(), 1);
                UIManager._instance.ShowNotificationpanelFirstTime();
            }
        }
        // Skin and tank missions share some names but not values, so they are matched by name.
        if (System.Enum.IsDefined(typeof(SkinUnlockMission), mission.ToString()))
        {
            int parentTank = PlayerPrefs.GetInt("SelectCurrentTank");
            long skinCount = UIManager._instance.GetPlayerPrefsValue(mission.ToString() + parentTank.ToString()) + amount;
            UIManager._instance.SetPlayerPrefsValue(mission.ToString() + parentTank.ToString(), skinCount.ToString());
            UnlockSkins(parentTank, mission.ToString(), skinCount);
        }
    }

    /// <summary>
    /// The boss-kill count is one counter for all tanks.
    /// </summary>
    public void SetBossProgressForSkins(SkinUnlockMission mission, long amount)
    {
        long count = UIManager._instance.GetPlayerPrefsValue(mission.ToString()) + amount;
        UIManager._instance.SetPlayerPrefsValue(mission.ToString(), count.ToString());
        for (int i = 0; i < PlatfromController._instance.ShopData.numberOfTank.Length; i++)
        {
            UnlockSkins(i, mission.ToString(), count);
        }
    }

    void UnlockSkins(int parentTank, string mission, long count)
    {
        for (int j = 0; j < PlatfromController._instance.ShopData.numberOfTank[parentTank].tankNewSkins.Length; j++)
        {
            if (PlatfromController._instance.ShopData.numberOfTank[parentTank].tankNewSkins[j].SkinUnlockMission.ToString() == mission
                && count >= PlatfromController._instance.ShopData.numberOfTank[parentTank].tankNewSkins[j].missionUnlockNumber
                && !PlayerPrefs.HasKey("TankAbiUnlockNewSkins" + parentTank.ToString() + j.ToString()))
            {
                PlayerPrefs.SetInt("TankAbiUnlockNewSkins" + parentTank.ToString() + j.ToString(), 1);
                newBoxSkinUnlockedParent.Add(parentTank);
                newBoxSkinUnlockedChild.Add(j);
                UIManager._instance.ShowNotificationpanel();
            }
        }
    }

    public long GetPowerBoosterprice()
    {
        return UIManager._instance.ballData.PowerBoosterprice.priceOfBooster;
    }

    public long GetSpeedBoosterprice()
    {
        return UIManager._instance.ballData.SpeedBoosterprice.priceOfBooster;
    }

    public long GetPointsBoosterprice()
    {
        return UIManager._instance.ballData.PointsBoosterprice.priceOfBooster;
    }

    public void PurchasePowerBooster()
    {
        PurchaseBooster(GamePlayerPrefs.NumberOfPowerBooster, GetPowerBoosterprice());
    }

    public void PurchaseSpeedBooster()
    {
        PurchaseBooster(GamePlayerPrefs.NumberOfSpeedBooster, GetSpeedBoosterprice());
    }

    public void PurchasePonintsBooster()
    {
        PurchaseBooster(GamePlayerPrefs.NumberOfPointsBooster, GetPointsBoosterprice());
    }

    /// <summary>
    /// Boosters are paid in gems, the currency of the cohorts that have the booster tab; too few
    /// gems change nothing.
    /// </summary>
    void PurchaseBooster(GamePlayerPrefs booster, long price)
    {
        long gems = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString());
        if (price <= gems)
        {
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString(), (gems - price).ToString());
            long number = UIManager._instance.GetPlayerPrefsValue(booster.ToString()) + 1;
            UIManager._instance.SetPlayerPrefsValue(booster.ToString(), number.ToString());
            UIManager._instance.totalGemsHomescreen.text = UIManager._instance.GetAbreviation(gems - price);
            if (ShopManager._instance)
            {
                ShopManager._instance.totalCoins.text = UIManager._instance.GetAbreviation(gems - price);
            }
        }
    }
}
