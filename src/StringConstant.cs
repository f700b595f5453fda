/*
 * Holds fixed string labels as compile-time constants, so the compiler copies each value into
 * every place that uses it.
 */
using UnityEngine;


public static class StringConstant
{
    /// <summary>
    /// Each value is an exact literal, so any change in case, spacing or symbols makes it a
    /// different string.
    /// </summary>
    public const string ABBaseVerson = "Base";
    public const string ABShop = "Shop by purchase";
    public const string ABShopMissions = "Shop by achievement";
    public const string ABNewlevelEasy = "EasyGame";
    public const string ABNewShopSkinsHard = "12345678Not use now";
    public const string ABSoundBlockVibrationANDStar = "VibrationANDStar";

    public const string ABNewShopSkins = "More Skins";
    public const string ABNewShopSkinsHardWithoutSkins = "New Shop Easy";
    public const string ABNewLevelProgressSystem = "NewBossSystem";
    public const string ABNewIAPSystem = "New #$&*";
    public const string ABNewBannerSystem = "Banner";
    public const string ABNewPatternSystem = "NewPatternSystem";
    public const string ABNewCrossSystem = "CrossPromo";
    public const string ABlevelsWithOutBoss = "WithOutBoss";
    public const string ABSkinWithPoints = "SkinWithPoints";
    public const string ABIAPWithOutExtraLife = "IAPWithOutExtralife";
    public const string ABAllThreeCombine = "ThreeGrps";
    public const string ABOfflineEarning = "OffineEarning";
    public const string AB3DView = "3D";
    public const string ABPasueGame = "Pause";

    /// <summary>
    /// The unsuffixed name holds the B value and the A-suffixed name holds the A value; the two
    /// strings differ only in their last letter.
    /// </summary>
    public const string ABIncrementalSystem = "AutoUpgrade B";
    public const string ABIncrementalSystemA = "AutoUpgrade A";
}
