using UnityEngine;

[CreateAssetMenu(fileName = "LevelSystemData", menuName = "Ball breker ScritableObject/LevelSystemData", order = 3)]
public class LevelSystemData : ScriptableObject
{
    /// <summary>
    /// One entry per wall kind (TypesOfWall). A block's number is
    /// Max(minValue, rate * Random.Range(ratioMin, ratioMax)).
    /// </summary>
    public WallSystem wall0, wallSmall, wallMedium, wallLarge, bossWall;

    public Color homeScreenColor, ball1Color, ball2Color, scoreTextColor;

    /// <summary>
    /// Defaults that TestingColorPanel.ResetALLTODefault restores.
    /// </summary>
    public Color DhomeScreenColor, Dball1Color, Dball2Color, DwallZero, DwallSmall, DwallMedium, DwallHard, DscoreTextColor;

    public IAPProductID[] numberOfIap;
    public IAPProductIDLife[] numberOfIapOfLife;
    public Pointsproduct[] numberOfpoints;

    /// <summary>
    /// Percent of a cleared line's starting total paid as the line bonus.
    /// </summary>
    public int givePercentageForPerfect;

    public Sprite simpleBlockSprite, nonDestroyBlockSprite;

    /// <summary>
    /// Score bands (MinScore..MaxScore): block rate, fall speed, row type and wall kinds.
    /// </summary>
    public Levels[] numberOfLevels;

    /// <summary>
    /// Score bands where a boss comes in, waitingTime seconds after the band is reached.
    /// </summary>
    public WaveClass[] bossWaves;
}
