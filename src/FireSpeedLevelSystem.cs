/*
 * Two serializable rows: a price increase per power-level range, and a fire rate per level range.
 */
using UnityEngine;

[System.Serializable]
public class PlayerPowerPriceIncrease {
    public int PowerLevelMin;
    public int PowerLevelMax;
    public int priceIncreaceForPowerLevel;
}

[System.Serializable]
public class FireSpeedLevelSystem {
    public int levelMin;
    public int levelMax;
    public float fireRate;
}
