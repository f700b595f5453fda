/*
 * Serializable store entry: coin amount, product identifier and price text.
 */
using UnityEngine;

[System.Serializable]
public class IAPPurachese  {
    
	public int numberofCoin;
	public string productID;
	public string price;

	
}
