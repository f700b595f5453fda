/*
 * Serializable record pairing a booster name with its price.
 */
using UnityEngine;

[System.Serializable]
public class BoosterPricelevels  {

	public string name;
	public int priceOfBooster;
	
	}
