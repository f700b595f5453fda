/*
 * Serializable row: a level range, points added per level and a row count.
 */
using UnityEngine;

[System.Serializable]
public class BonusPatternLevelSystem  {

	public int levelNumberMin;
	public int levelNumberMax;
	public int pointIncreaseForEachLevel;
	public int numberOfRows;
}
