/*
 * Names four counted goals: games played, power-ups collected, blocks destroyed, bosses killed.
 */
using UnityEngine;

public enum SkinUnlockMission
{
    PlayNumberOFGames,
    CollectNummberOfPowerUP,
    NumberOfBlockDestroy,
    KilledNumberOfBoss,
}
