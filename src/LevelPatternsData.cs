/*
 * Holds editor-authored level and shop data. LevelPatternsData is an asset of block grids, and the
 * serializable classes below are field bundles that Unity stores and shows in the Inspector.
 * Static patterns keep one int per cell. Moving patterns keep one MovingBlock per cell. Many of
 * the other bundles pair a Min/Max bound with a value.
 */
using UnityEngine;

/// <summary>
/// Adds an entry under this path to the editor's Assets &gt; Create menu, so instances of the asset
/// can be created there.
/// </summary>
[CreateAssetMenu(menuName = "Fire UP ScritableObject/LevelPatternsData", fileName = "LevelPatternsData", order = 4)]
public class LevelPatternsData : ScriptableObject
{
   /// <summary>
   /// Each element is one grid: column holds Patterns, each with a row array of ints, so cells are
   /// indexed by column and then row.
   /// </summary>
   public PatternsData[] numberofPatterns;
    
    public MovingLevelsPatternsData[] numberofMovingLevels; 

    /// <summary>
    /// Separate pools with the same shapes as the two arrays above.
    /// </summary>
    public PatternsData[] hardStaticPatterns;
    public MovingLevelsPatternsData[] hardMovingPatterns;

    [System.Serializable]
    public class PatternsData
    {
        public Patterns[] column;
 

    }

    [System.Serializable]
    public class Patterns
    {
        public int[] row;


    }


    [System.Serializable]
    public class MovingLevelsPatternsData
    {
        public MovingLevelsPatterns[] column;


    }

    [System.Serializable]
    public class MovingLevelsPatterns
    {
        public MovingBlock[] row;


    }


    /// <summary>
    /// One cell of a moving pattern. showBlock and nonDestryBlock are independent flags;
    /// blockMoveType picks the movement, and distanceToMove and moveSpeed size it.
    /// </summary>
    [System.Serializable]
    public class MovingBlock
    {
        public bool showBlock;
        public bool nonDestryBlock;
        public BlockMoveType blockMoveType;
        public float distanceToMove;
        public float moveSpeed;


    }
}

/// <summary>
/// Same shape as IAPProductID except the price: packCoinsprice is a number of coins rather than a
/// price string.
/// </summary>
[System.Serializable]
public class Pointsproduct
{
    public bool tabForVideoads;
    public Sprite packImage;

    public string packName;
    public string PackProductID;

    public long packCoinsprice;
    public long PointsGiveToThisPack;
}

[System.Serializable]
public class IAPProductID
{
   public bool tabForVideoads;
    public Sprite packImage;

    public string packName;
    public string PackProductID;
    public string PackPrice;

    public long CoinsTOGiveToThisPack;
}
[System.Serializable]
public class IAPProductIDLife
{
    public Sprite packImage;

    public string packName;
    public string PackProductID;
    public string PackPrice;

    public int LifeToGiveThisPack;
}

[System.Serializable]
public class LevelListProgress
{
    public int MinlevelNumber;
    public int MaxlevelNumber;
    public int timeForlevelInSeconds;
}

[System.Serializable]
public class LevelListCoins
{
    public int MinlevelNumber;
    public int MaxlevelNumber;

    public long coinsToGive;
}
[System.Serializable]
public class WaveClass
{
    public int MinScore;
    public int MaxScore;

    public float waitingTime;
}




[System.Serializable]
public class DividerLevels
{
    public int MinScore;
    public int MaxScore;
    public int afterHits;
    public float MinYscale;
    public float MaxYscale;

    public float MinMoveSpeed;
    public float MaxMoveSpeed;
    public TypeOfDivider[] numberOfWalls;
}

[System.Serializable]
public class DividerData
{
    public DividerLevels[] numberOfdividerLevels;


}


[System.Serializable]
public class Life
{
    public int afterHitLifeCome;
    public int maxLife;
}

[System.Serializable]
public class Coins
{
    public int afterHitcoinCome;
    public int maxCoin;
}
[System.Serializable]
public class Levels
{
    public int MinScore;
    public int MaxScore;
    public int Rate;
    public float blockMoveSpeed;
    public int skipThislevelNow;
    public TypeOfLevels typeOfLevels;
    public TypesOfWall[] numberOfWalls;
}
/// <summary>
/// Settings for one wall kind: a ratio range, a minimum value, and the colors for the wall, its
/// splatters and its particles.
/// </summary>
[System.Serializable]
public class WallSystem
{
    public string name;
    public float ratioMin;
    public float ratioMax;
    public Color wallColor;
    public int minValue;
    public Color[] splatterColors;
    public Color particleColor;
}
