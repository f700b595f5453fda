/*
 * Holds tuning values as one editable asset: ball power and rate, block rate, tank unlock levels,
 * purchases, gifts, ads, rating links and booster prices. Of these fields, the code here reads
 * only colorsForCircleBackGround, through UIManager._instance.ballData.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The attribute adds a Create menu entry so new instances of this asset can be made in the editor,
/// named BallData by default.
/// </summary>
[CreateAssetMenu(fileName = "BallData", menuName = "Ball breker ScritableObject/BallData", order = 1)]
public class BallData : ScriptableObject
{
    
    public float startBallPower;
    public float startBallRate;

    public float tutorialBallPower;
    public float tutorialBallRate;

    public float tutorialBallRateAfterPowerUp;
    public float tutorialBallPowerAfterPowerUp;

    public float blockRate;
    public float reduceBlockRateBy;
    public float eveytimeReducePercentage;

    public int easyGameDeciderTime;

    public LevelListPower[] levellistPower;
    public LevelListSpeed[] levellistSpeed;
    public int[] tankUnlocklevelNumbers;
    public IAPPurachese[] numberOfInApp;

    public NonConsumble[] nonConsume;

    /// <summary>
    /// Must hold at least one color. CircleButtonColorChange indexes it with Random.Range(0,
    /// Length), which gives 0 on an empty array, and the index then throws.
    /// </summary>
    public Color[] colorsForCircleBackGround;

    public string AndroidRateURL;
    public string IosRateURL;
    public string FBlink;
    public string startingCoin;
    public string NotificationText;

    public int giftComesAfterNumberOfGame;
    public int giftTimeLimitInSeconds;
    public int doubleCoinsComesAfterNumberOfGame;

    public int showAdsAfterGame;
    public int showrateUsAfterGame;

    public BonusPatternLevelSystem[] numberOfBonusLevels;
    public BoosterPricelevels PowerBoosterprice;
    public BoosterPricelevels SpeedBoosterprice;
    public BoosterPricelevels PointsBoosterprice;
}
