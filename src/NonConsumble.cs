/*
 * Serializable non-consumable store entry: product identifier and price text.
 */
using UnityEngine;

[System.Serializable]
public class NonConsumble
{

    public string productID;
    public string price;

}
