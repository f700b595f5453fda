/*
 * Declares enums for wall and divider sizes, platform slot contents and level kinds; the hard
 * level kinds follow the normal ones, starting at value 8.
 */
using UnityEngine;

[System.Serializable]
public enum TypesOfWall
{
    Wall0,
    WallSmall,
    WallMedium,
    WallLarge
}

[System.Serializable]
public enum TypeOfDivider
{
    /// <summary>
    /// Members line up by position with TypesOfWall, indices 0 to 3.
    /// </summary>
    Divider_Wall0, Divider_WallSmall, Divider_WallMedium, Divider_WallLarge,
}

public enum Platfromtype
{
    Empty,
    Block,
    Divider,
    Balls,
    Coins,
    LeftBlock,
    RightBlock
}

[System.Serializable]
public enum TypeOfLevels
{
    // NormalTypes
    FourBlock,
    FiveBlock,
    PatternsLevel,
    MovingLevels,
    FiveBlock_PatternLevel,
    FiveBlock_MovingLevels,
    Pattern_MovingLevels,
    FiveBlock_PatternLevel_MovingBlock,

    //NewHardLevelTypes
    HardStaticPatterLevel,
    HardMovingpatternLevel,
    HardStatic_HardMoving_Levels
}
