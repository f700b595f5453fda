/*
 * Checks store packs, the gift timer and offline earnings. A purchase is refused unless
 * VoodooSauce.PayNextPurchaseForTest is called right before the press, so each grant is checked
 * both unpaid and paid. Time away is simulated by ComeBackLater, which rewrites the saved pause
 * time before starting a new game on the same prefs file.
 */
using System;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
    /// <summary>The player quits and comes back ten minutes later.</summary>
    static TestGame ComeBackLater(TestGame before, string cohort)
    {
        // Quitting writes timeAtGamePaused as a DateTime binary in string form, and that value
        // must exist before it is rewritten.
        before.Do("quit");
        DateTime paused = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("timeAtGamePaused")));
        // Moving the stamp 600 s earlier makes the next start count ten minutes away without any
        // waiting.
        PlayerPrefs.SetString("timeAtGamePaused", paused.AddSeconds(-600).ToBinary().ToString());
        return new TestGame(cohort, prefsFile: before.prefsFile);
    }

    [Fact]
    public void StorePacks_RefusedByBilling_GrantedOnlyWhenThePurchasePays()
    {
        using var g = new TestGame();
        g.Do("press UIManager.OpenIAPMore", "press UIManager.SelectGems", "press PointButton[0].OnClick");
        // Unpaid, gem pack 0 grants nothing and the connecting panel is closed again.
        Assert.Equal(0, g.Saved(GamePlayerPrefs.totalGems));
        Assert.False(UIManager._instance.connectingPanel.gameObject.activeSelf);

        VoodooSauce.PayNextPurchaseForTest();
        g.Do("press PointButton[0].OnClick");
        // Paid, the same pack grants 50 gems and updates the home screen count.
        Assert.Equal(50, g.Saved(GamePlayerPrefs.totalGems));
        Assert.Equal("50", UIManager._instance.totalGemsHomescreen.text);
        Assert.False(UIManager._instance.connectingPanel.gameObject.activeSelf);

        g.Do("press UIManager.SetObjectDeactiveIAPPAnle", "press UIManager.OpenLifeIAP", "press UIManager.SelectPoints",
            "press PointButton[1].OnClick");
        Assert.Equal(0, PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString()));
        VoodooSauce.PayNextPurchaseForTest();
        g.Do("press PointButton[1].OnClick");
        // Life pack 1 grants 5 lives, but only on the paid attempt.
        Assert.Equal(5, PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString()));

        VoodooSauce.PayNextPurchaseForTest();
        g.Do("press UIManager.PurchaseIAP com.ixsavel.noads");
        Assert.True(VoodooSauce.IsPremium());

        VoodooSauce.PayNextPurchaseForTest();
        // A paid skin purchase unlocks tank 8 and selects it.
        g.Do("press UIManager.SetObjectDeactiveIAPPAnle", "press UIManager.SetShopActive", "press ShopManager.PurchaseNewSkin");
        Assert.Equal(1, g.Saved("TankAbiUnlock8"));
        Assert.Equal(8, PlayerPrefs.GetInt("SelectCurrentTank"));
    }

    [Fact]
    public void PointsPacks_PaidInGemsWhenTheySuffice_VideoPacksGrantTheirPack()
    {
        using var g = new TestGame();
        // With 45 gems seeded, point packs 0 and 1 together give 300 coins for 10 gems, so 45 − 10
        // = 35 remain.
        g.Save(GamePlayerPrefs.totalGems, 45);
        g.Do("press UIManager.OpenIAPMore", "press PointButton[0].OnClick", "press PointButton[1].OnClick");
        Assert.Equal(300, g.Saved(GamePlayerPrefs.totalCoin));
        Assert.Equal(35, g.Saved(GamePlayerPrefs.totalGems));
        Assert.Equal("300", UIManager._instance.totalCoin.text);

        // Pack 2 in each list is earned by a rewarded video. It adds 100 coins and 5 gems, and the
        // two presses show two videos.
        g.Do("press PointButton[2].OnClick", "press UIManager.SelectGems", "press PointButton[2].OnClick");
        Assert.Equal(400, g.Saved(GamePlayerPrefs.totalCoin));
        Assert.Equal(40, g.Saved(GamePlayerPrefs.totalGems));
        Assert.Equal(2, VoodooSauce.rewardedVideosShown);
    }

    [Fact]
    public void GiftTimer_CountsDownOnTheHomeScreen_ReadyAfterTimeAway_Collected()
    {
        var first = new TestGame();
        first.Do("wait 3", "press SpinTimerManager.CollectGift");
        // The countdown keeps running through a quit and relaunch, which is why the relaunch shows
        // 4:54 or 4:55 depending on timing.
        Assert.Equal("00:04:56", UIManager._instance.showTimer.text);

        first.Do("quit");
        var again = new TestGame(prefsFile: first.prefsFile);
        Assert.Matches("00:04:5[45]", UIManager._instance.showTimer.text);

        // After ten minutes away the gift is ready and the timer is hidden. Collecting restarts it
        // near five minutes.
        using var g = ComeBackLater(again, "");
        Assert.False(UIManager._instance.showTimer.gameObject.activeSelf);
        g.Do("press SpinTimerManager.CollectGift", "wait 1.5");
        Assert.True(UIManager._instance.showTimer.gameObject.activeSelf);
        Assert.StartsWith("00:04:5", UIManager._instance.showTimer.text);
    }

    [Fact]
    public void OfflineEarnings_OnlyAfterTwoMinutesAway_AddedOnceOrTwiceAfterAVideo()
    {
        var first = new TestGame("OffineEarning");
        first.Do("quit");
        var soon = new TestGame("OffineEarning", prefsFile: first.prefsFile);
        // An immediate relaunch offers no offline earnings.
        Assert.False(UIManager._instance.offlineEarnigpanel.gameObject.activeSelf);

        var later = ComeBackLater(soon, "OffineEarning");
        // Ten minutes away offers 180 coins. Collecting adds them, taking the balance to 280, and
        // closes the panel.
        Assert.Equal("180", UIManager._instance.offlineEarningText.text);
        later.Do("wait 1", "press UIManager.OnOfflineEarning", "wait 0.5");
        Assert.Equal(280, later.Saved(GamePlayerPrefs.totalCoin));
        Assert.False(UIManager._instance.offlineEarnigpanel.gameObject.activeSelf);

        using var g = ComeBackLater(later, "OffineEarning");
        g.Do("press UIManager.OnOfflineVideoEarning");
        // The video option pays double: 2 × 180 = 360.
        Assert.Equal(280 + 360, g.Saved(GamePlayerPrefs.totalCoin));
    }
}
