using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pack button built by UIManager.OpenLifeIAP (life packs, in iapContain), OpenIAPMore (gem
/// packs in gemsCotain, points packs in iapContain). Its parent tells the gem list from the other;
/// in iapContain a life pack is told from a points pack by its product id.
/// </summary>
public class PointButton : MonoBehaviour
{
    public string porductID;
    public Text pricetext;
    public Text packName;
    public Text pointstext;
    public int packNumber;
    public bool videoAdsPack;

    public void OnClick()
    {
        bool gemsPack = transform.parent == UIManager._instance.gemsCotain;
        if (videoAdsPack)
        {
            VoodooSauce.ShowRewardedVideo(delegate(bool watched)
            {
                if (watched)
                {
                    if (gemsPack)
                    {
                        AddValue(GamePlayerPrefs.totalGems, PlatfromController._instance.levelSystemData.numberOfIap[packNumber].CoinsTOGiveToThisPack);
                    }
                    else
                    {
                        AddValue(GamePlayerPrefs.totalCoin, PlatfromController._instance.levelSystemData.numberOfpoints[packNumber].PointsGiveToThisPack);
                    }
                    RefreshLabels();
                }
            });
        }
        else if (gemsPack || IsLifePack())
        {
            // The purchase result (TestPurchaseDelegate) grants the pack and hides the panel.
            UIManager._instance.connectingPanel.gameObject.SetActive(true);
            UIManager._instance.PurchaseIAP(porductID);
        }
        else
        {
            // A points pack is paid in gems.
            long price = PlatfromController._instance.levelSystemData.numberOfpoints[packNumber].packCoinsprice;
            if (price <= UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString()))
            {
                AddValue(GamePlayerPrefs.totalGems, -price);
                AddValue(GamePlayerPrefs.totalCoin, PlatfromController._instance.levelSystemData.numberOfpoints[packNumber].PointsGiveToThisPack);
                RefreshLabels();
            }
        }
    }

    bool IsLifePack()
    {
        for (int i = 0; i < PlatfromController._instance.levelSystemData.numberOfIapOfLife.Length; i++)
        {
            if (PlatfromController._instance.levelSystemData.numberOfIapOfLife[i].PackProductID == porductID)
            {
                return true;
            }
        }
        return false;
    }

    void AddValue(GamePlayerPrefs key, long amount)
    {
        long value = UIManager._instance.GetPlayerPrefsValue(key.ToString()) + amount;
        UIManager._instance.SetPlayerPrefsValue(key.ToString(), value.ToString());
    }

    void RefreshLabels()
    {
        long coins = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString());
        long gems = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalGems.ToString());
        if (ShopManager._instance)
        {
            ShopManager._instance.totalPoints.text = UIManager._instance.GetAbreviation(coins);
            ShopManager._instance.totalCoins.text = UIManager._instance.GetAbreviation(gems);
        }
        UIManager._instance.totalCoin.text = coins.ToString();
        UIManager._instance.totalGemsHomescreen.text = UIManager._instance.GetAbreviation(gems);
    }
}
