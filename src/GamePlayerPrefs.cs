using UnityEngine;

/// <summary>
/// Saved-value keys: each name, through ToString(), is the PlayerPrefs key.
/// </summary>
public enum GamePlayerPrefs
{
    totalCoin,
    highScore,
    levelNumberPower,
    levelNumberRate,
    totalGems,
    totalShopCoin,
    Gamelevelprogress,
    NumberOfLife,
    NumberOfPowerBooster,
    NumberOfSpeedBooster,
    NumberOfPointsBooster,
    totalPower,
    totalSpeed,
}
