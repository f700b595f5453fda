/*
 * Serializable row: a level range with price and rate increments.
 */
using UnityEngine;

[System.Serializable]
public class LevelListSpeed {
	public int minlevelNumber;
	public int MaxlevelNumber;
	public int priceIncreseby;
	public float rateIncreseBy;
}
