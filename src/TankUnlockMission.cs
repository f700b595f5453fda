using UnityEngine;

/// <summary>
/// Goal kinds for unlocking a tank; member order sets each integer value.
/// </summary>
public enum TankUnlockMission
{
    PlayNumberOFGames,
    CollectNummberOfPowerUP,
    MakeScore,
    SpeedUpgradeLevel, //more speed
    PowerUpgradeLevel, //more damage
    NumberOfBlockDestroy,
}
