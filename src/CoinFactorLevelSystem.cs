/*
 * Serializable row giving coins per block over a level range.
 */
using UnityEngine;

[System.Serializable]
public class CoinFactorLevelSystem  {
    public int levelMin;
    public int levelMax;
    public int coinForEachBlock;
}
