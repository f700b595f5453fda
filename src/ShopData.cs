using UnityEngine;

[CreateAssetMenu(fileName = "ShopData", menuName = "Ball breker ScritableObject/ShopData", order = 2)]
public class ShopData : ScriptableObject
{

    /// <summary>
    /// Shop order is array order. Tank 0 is owned from the first launch; tank 8 is the store-bought
    /// tank, and it must stay the last one with two skins (ShopManager finds its tile at
    /// childCount - 4).
    /// </summary>
    public TankShopData[] numberOfTank;
    public BallShopData[] ballShopData;
}

[System.Serializable]
public class TankShopData
{
    public Sprite tankSkin;
    public TankNewSkin[] tankNewSkins;

    /// <summary>
    /// "*x" is replaced with missionUnlockNumber when shown.
    /// </summary>
    public string Description;

    public long tankprice;  // coins
    public long coinPrice;  // gems
    public string realprice; // store price text of an IAP tank

    public long missionUnlockNumber;
    public TankUnlockMission tankUnlockMission;
    public bool BuyUsingPoints;

    public TankAbility tankAbility;
    public string abiltyName;
    public bool purchaseUsingIAP;
}

[System.Serializable]
public class TankNewSkin
{
    public Sprite tankSkin;

    /// <summary>
    /// TankSkinBox fills "*x" with the parent tank's missionUnlockNumber, not this skin's.
    /// </summary>
    public string Description;

    public long priceOfSkin; // coins
    public long coinPrice;   // gems

    public long missionUnlockNumber;
    public SkinUnlockMission SkinUnlockMission;
    public bool BuyUsingPoints;
}

[System.Serializable]
public class BallShopData
{
    public Sprite ballSkin;
    public Color ballColor;

    public long ballprice; // coins
    public long coinprice; // gems

    /// <summary>
    /// Its name is the saved counter key that the unlock panel shows.
    /// </summary>
    public TankUnlockMission ballUnlockMission;
    public long missionUnlockNumber;

    /// <summary>
    /// "*x" is replaced with missionUnlockNumber when shown.
    /// </summary>
    public string Description;
}
