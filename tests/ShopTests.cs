/*
 * Checks the shop and progression rules end to end by driving a TestGame with typed commands, then
 * reading saved values, UI text and singleton state. Each test starts from fresh saved values, and
 * several pick a cohort whose rules change how prices are paid. Commands run in the order given,
 * so a panel must be opened by its press before its purchase button acts. The "wait" steps let
 * game time pass before a panel or a run is checked. Upgrades, tank, skin and ball purchases,
 * boosters and mission unlocks are covered in turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Looks the component up again on each call, so assertions read the panel as the most recent
    /// press left it.
    /// </summary>
    static BallUnlockPanel UnlockPanel() { return UIManager._instance.ballUnlockPanel.GetComponent<BallUnlockPanel>(); }

    [Fact]
    public void Upgrades_PriceIsSumOverLevels_PaidOnlyWhenCoinsSuffice()
    {
        using var g = new TestGame();
        // From the starting 100 coins, the first power upgrade costs 20, which leaves 80 and
        // raises the level to 2, whose price then reads 40.
        g.Do("press UIManager.SetStasPanel", "press UIManager.NextLevelPower");
        Assert.Equal(80, g.Saved(GamePlayerPrefs.totalCoin));
        Assert.Equal(2, g.Saved(GamePlayerPrefs.levelNumberPower));
        Assert.Equal("40", StatsPanel._instance.priceTextPower.text);
        Assert.Equal(1.9f, PlatfromController._instance.currentPower, 3);

        // 80 minus 20 for the rate upgrade and 40 for the power upgrade leaves 20, which is short
        // of the next power price, so the last press is refused and power stays at level 3.
        g.Do("press UIManager.NextLevelRate", "press UIManager.NextLevelPower", "press UIManager.NextLevelPower");
        Assert.Equal(2, g.Saved(GamePlayerPrefs.levelNumberRate));
        Assert.Equal(1.2f, PlatfromController._instance.ballRate, 3);
        Assert.Equal(3, g.Saved(GamePlayerPrefs.levelNumberPower));
        Assert.Equal(20, g.Saved(GamePlayerPrefs.totalCoin));

        // Level 12 sums levels 0-10 of the first band (11 x 20) and level 11 of the second (40).
        g.Save(GamePlayerPrefs.levelNumberPower, 12);
        g.Save(GamePlayerPrefs.totalCoin, 1000);
        g.Do("press UIManager.NextLevelPower");
        // 1000 - (220 + 40) = 740, so the whole sum is taken in one press.
        Assert.Equal(740, g.Saved(GamePlayerPrefs.totalCoin));

        // The waits sit on both sides of the close, so the check reads the stats panel after it
        // has settled.
        g.Do("wait 0.5", "press StatsPanel.SetDeactiveObject", "wait 0.5");
        Assert.False(UIManager._instance.Staspanel.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("AutoUpgrade A")]
    [InlineData("AutoUpgrade B")]
    public void AutoUpgradeCohorts_PayTheUpgradesFromTheRunScore(string cohort)
    {
        using var g = new TestGame(cohort);
        // Opens the home screen, drags to start a run, and waits 90 so the run reaches game over;
        // by then both upgrades have been bought without any press.
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 90");
        Assert.True(UIManager._instance.gameOver.activeSelf);
        long score = PlatfromController.score;
        Assert.Equal(2, g.Saved(GamePlayerPrefs.levelNumberPower));
        Assert.Equal(2, g.Saved(GamePlayerPrefs.levelNumberRate));
        // Both cohorts end with power and rate at level 2, but their coins differ: cohort A ends
        // only 20 under start plus score, while B ends 40 under and its saved power total holds
        // the score less 20.
        if (cohort == "AutoUpgrade A")
        {
            Assert.Equal(100 + score - 20, g.Saved(GamePlayerPrefs.totalCoin));
        }
        else
        {
            Assert.Equal(100 + score - 40, g.Saved(GamePlayerPrefs.totalCoin));
            Assert.Equal(score - 20, g.Saved(GamePlayerPrefs.totalPower));
        }
    }

    [Fact]
    public void Shop_GridFromShopData_OwnedTankSelected_LockedOneShowsItsMission()
    {
        using var g = new TestGame();
        g.Do("press UIManager.SetShopActive");
        Transform grid = ShopManager._instance.tankContainer;
        ShopData data = PlatfromController._instance.ShopData;
        // Expects one TankBox per entry of numberOfTank and one TankSkinBox per skin, summed over
        // all tanks; the true flag also counts inactive children.
        Assert.Equal(data.numberOfTank.Length, grid.GetComponentsInChildren<TankBox>(true).Length);
        Assert.Equal(data.numberOfTank.Sum(t => t.tankNewSkins.Length), grid.GetComponentsInChildren<TankSkinBox>(true).Length);
        // Tank 0 is owned from the start, so its box is checked.
        Assert.True(grid.GetChild(0).GetComponent<TankBox>().checkmark.gameObject.activeSelf);

        // Tank 1 is still locked, so its panel shows the mission with progress at zero and no
        // purchase button, and the saved selection stays at tank 0.
        g.Do("press TankBox[1].SelectCurrentTank");
        Assert.True(UIManager._instance.ballUnlockPanel.activeSelf);
        Assert.Equal("Destroy 20 blocks", UnlockPanel().description.text);
        Assert.Equal("(0/20)", UnlockPanel().currentprogress.text);
        Assert.False(UnlockPanel().purchasebttn.gameObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectCurrentTank"));
    }

    [Fact]
    public void Shop_CohortsBuyTanksAndSkins_WithCoinsOrGems()
    {
        using (var g = new TestGame("SkinWithPoints"))
        {
            // The shared purchase button runs only the purchase of the tank whose panel is open.
            g.Do("press UIManager.SetShopActive", "press TankBox[1].SelectCurrentTank", "press BallUnlockPanel.ONClickOnit", "wait 0.1",
                "press TankBox[2].SelectCurrentTank", "press BallUnlockPanel.purchasebttn");
            // Closing tank 1's panel and then pressing purchase on tank 2's panel unlocked neither
            // tank.
            Assert.False(PlayerPrefs.HasKey("TankAbiUnlock1") || PlayerPrefs.HasKey("TankAbiUnlock2"));
            g.Do("press BallUnlockPanel.ONClickOnit", "wait 0.1", "press TankBox[1].SelectCurrentTank");
            // With the panel showing tank 1 at 100, buying it spends all 100 starting coins,
            // selects tank 1 and switches the player sprite.
            Assert.Equal("100", UnlockPanel().totalGems.text);
            g.Do("press BallUnlockPanel.purchasebttn");
            Assert.Equal(0, g.Saved(GamePlayerPrefs.totalCoin));
            Assert.Equal(1, PlayerPrefs.GetInt("SelectCurrentTank"));
            Assert.Equal("tank1", UIManager._instance.playerSprite.sprite.name);
            // With the balance now at 0, a direct buy of tank 2 is refused.
            g.Do("press TankBox[2].BuyTank");
            Assert.False(PlayerPrefs.HasKey("TankAbiUnlock2"));
        }
        using (var g = new TestGame("IAPWithOutExtralife"))
        {
            g.Save(GamePlayerPrefs.totalGems, 30);
            g.Do("press UIManager.SetShopActive", "press TankSkinBox[2].BuyTankGems");
            // The gem price here is 4: 30 gems go down to 26, and the saved skin key "10" pairs
            // with the sprite tank1_skin0.
            Assert.Equal(26, g.Saved(GamePlayerPrefs.totalGems));
            Assert.Equal("10", PlayerPrefs.GetString("SelectCurrentTankNewSkin"));
            Assert.Equal("tank1_skin0", UIManager._instance.playerSprite.sprite.name);
        }
        using (var g = new TestGame("ThreeGrps"))
        {
            // This cohort pays the gem price that its panel shows, never coins as well.
            g.Save(GamePlayerPrefs.totalGems, 30);
            g.Save(GamePlayerPrefs.totalCoin, 1000);
            g.Do("press UIManager.SetShopActive", "press TankBox[2].SelectCurrentTank", "press BallUnlockPanel.ONClickOnit", "wait 0.1",
                "press ShopManager.PurchaseNewSkin", "press BallUnlockPanel.purchasebttn");
            // Coins stay at 1000 while gems drop from 30 to 5; the selected tank is saved as 8,
            // and tank 2 itself stays locked.
            Assert.Equal(1000, g.Saved(GamePlayerPrefs.totalCoin));
            Assert.Equal(5, g.Saved(GamePlayerPrefs.totalGems));
            Assert.Equal(8, PlayerPrefs.GetInt("SelectCurrentTank"));
            Assert.False(PlayerPrefs.HasKey("TankAbiUnlock2"));

            // Gems are reset to 30 so the next three gem purchases can be counted on their own:
            // tank 1, skin 00 and ball 1 together cost 11, leaving 19, again with no coins spent.
            g.Save(GamePlayerPrefs.totalGems, 30);
            g.Do("wait 0.1", "press TankBox[1].SelectCurrentTank", "press BallUnlockPanel.purchasebttn", "wait 0.1",
                "press TankSkinBox[0].SelectCurrentTank", "press BallUnlockPanel.purchasebttn", "wait 0.1",
                "press ShopManager.SelectBall", "press BallBox[1].SelectCurrentBall", "press BallUnlockPanel.purchasebttn");
            Assert.True(PlayerPrefs.HasKey("TankAbiUnlock1") && PlayerPrefs.HasKey("TankAbiUnlockNewSkins00") && PlayerPrefs.HasKey("BallAbiUnlock1"));
            Assert.Equal(1000, g.Saved(GamePlayerPrefs.totalCoin));
            Assert.Equal(19, g.Saved(GamePlayerPrefs.totalGems));
        }
    }

    [Fact]
    public void Balls_BuyWhenBalanceSuffices_RunBallsTakeTheSelectedColour()
    {
        using var g = new TestGame("SkinWithPoints");
        g.Do("press UIManager.SetShopActive", "press ShopManager.SelectBall", "press BallBox[1].SelectCurrentBall");
        // Ball 1's panel shows a price of 50.
        Assert.Equal("50", UnlockPanel().totalGems.text);
        // Buying ball 1 takes 50 of the 100 coins and selects it; with 50 left, the buy of ball 2
        // is refused and it stays locked.
        g.Do("press BallBox[1].BuyBall", "press BallBox[2].BuyBall");
        Assert.Equal(50, g.Saved(GamePlayerPrefs.totalCoin));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectCurrentBall"));
        Assert.False(PlayerPrefs.HasKey("BallAbiUnlock2"));

        g.Save(GamePlayerPrefs.totalCoin, 100);
        // This control spends all 100 coins and saves 1 under "Ball1".
        g.Do("press BallControl[1].OnClick");
        Assert.Equal(1, g.Saved("Ball1"));
        Assert.Equal(0, g.Saved(GamePlayerPrefs.totalCoin));

        // A fresh run then shows that every active snake part's first child is tinted with ball
        // 1's colour from the shop data, as chosen above.
        g.Do("press UIManager.SetShopDeactive", "press UIManager.OnHomeScreen", "drag 540", "wait 2");
        var balls = Object.FindObjectsOfType<SnakePart>().Where(b => b.gameObject.activeInHierarchy).ToArray();
        Assert.NotEmpty(balls);
        Color red = PlatfromController._instance.ShopData.ballShopData[1].ballColor;
        Assert.All(balls, b => Assert.Equal(red, b.transform.GetChild(0).GetComponent<SpriteRenderer>().color));
    }

    [Fact]
    public void Boosters_PaidInGems_RefusedWhenShort_TheNextRunAppliesThem()
    {
        using var g = new TestGame("IAPWithOutExtralife");
        g.Do("press UIManager.SetShopActive", "press ShopManager.SelectBooster", "press ShopManager.OnClickPurchasePowerBooster");
        // With no gems, the power booster priced at 20 is refused and its count stays 0.
        Assert.Equal("20", ShopManager._instance.priceOfPowerBooster.text);
        Assert.Equal(0, g.Saved(GamePlayerPrefs.NumberOfPowerBooster));

        g.Save(GamePlayerPrefs.totalGems, 75);
        // From 75 gems, the power, speed and first points boosters spend 70; the second points
        // press is refused with 5 left, so that count shows 1.
        g.Do("press ShopManager.OnClickPurchasePowerBooster", "press ShopManager.OnClickPurchaseSpeedBooster",
            "press ShopManager.OnClickPurchasePointsBooster", "press ShopManager.OnClickPurchasePointsBooster");
        Assert.Equal(5, g.Saved(GamePlayerPrefs.totalGems));
        Assert.Equal("1", ShopManager._instance.numberOfPointsBooster.text);
        Assert.Equal(1, g.Saved(GamePlayerPrefs.NumberOfSpeedBooster));

        float power = PlatfromController._instance.currentPower;
        // Opening the home screen after the shop turns on all three boosters, doubles current
        // power and uses up the saved power booster.
        g.Do("press UIManager.SetShopDeactive", "press UIManager.OnHomeScreen");
        Assert.True(PlatfromController.isPowerBooster && PlatfromController.isSpeedBooster && PlatfromController.isPointsBooster);
        Assert.Equal(power * 2, PlatfromController._instance.currentPower, 3);
        Assert.Equal(0, g.Saved(GamePlayerPrefs.NumberOfPowerBooster));
    }

    [Fact]
    public void Missions_BlocksDestroyedUnlockATank_ShopBadgeShowsUntilTheShopOpens()
    {
        using var g = new TestGame();
        // Set through UIManager directly because the key is a string; 19 destroyed blocks is one
        // short of the 20-block mission for tank 1.
        UIManager._instance.SetPlayerPrefsValue("NumberOfBlockDestroy", "19");
        // The run destroys at least one more block, which unlocks tank 1 and raises the
        // notification without the equip button.
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 15");
        Assert.True(PlayerPrefs.HasKey("TankAbiUnlock1"));
        Assert.True(UIManager._instance.bossUnlockNotificationpanel.gameObject.activeSelf);
        Assert.False(UIManager._instance.equiBttn.gameObject.activeSelf);
        // The per-tank counters record one game and the blocks destroyed in this run, which is the
        // total less the 19 seeded before it.
        Assert.Equal(1, g.Saved("PlayNumberOFGames0"));
        Assert.Equal(g.Saved("NumberOfBlockDestroy") - 19, g.Saved("NumberOfBlockDestroy0"));

        // Closing the notification leaves the shop badge on until the shop is opened.
        g.Do("press NotificationPanel.SetDeactiveObject", "wait 0.5");
        Assert.False(UIManager._instance.bossUnlockNotificationpanel.gameObject.activeSelf);
        Assert.True(UIManager._instance.shopNotification.gameObject.activeSelf);
        g.Do("press UIManager.SetShopActive");
        Assert.False(UIManager._instance.shopNotification.gameObject.activeSelf);
    }

    [Fact]
    public void Missions_UpgradesUnlockTanks_BossKillUnlocksASkin_NotificationEquipsIt()
    {
        using var g = new TestGame();
        g.Save(GamePlayerPrefs.totalCoin, 100000);
        g.Do("press UIManager.SetStasPanel", "wait 0.5");
        // Six rounds of both upgrades, paid from the 100000 coins, are enough to unlock tanks 5
        // and 6.
        for (int i = 0; i < 6; i++) g.Do("press UIManager.NextLevelPower", "press UIManager.NextLevelRate");
        Assert.True(PlayerPrefs.HasKey("TankAbiUnlock5") && PlayerPrefs.HasKey("TankAbiUnlock6"));
        Assert.True(UIManager._instance.bossUnlockNotificationpanel.gameObject.activeSelf);
        Assert.False(UIManager._instance.equiBttn.gameObject.activeSelf);

        // This notification offers no skin: its select only closes it.
        g.Do("wait 0.5", "press StatsPanel.SetDeactiveObject", "press NotificationPanel.SelectSkin", "wait 0.5");
        Assert.False(UIManager._instance.bossUnlockNotificationpanel.gameObject.activeSelf);
        Assert.False(PlayerPrefs.HasKey("SelectCurrentTankNewSkin"));
        // A run is started and a notification closed; the 30 seconds let a boss be killed, which
        // unlocks skin 00 of tank 0 and shows the equip button with that skin's image.
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 0.5", "press NotificationPanel.SetDeactiveObject", "wait 30");
        Assert.Equal(1, g.Saved("KilledNumberOfBoss"));
        Assert.True(PlayerPrefs.HasKey("TankAbiUnlockNewSkins00"));
        Assert.True(UIManager._instance.equiBttn.gameObject.activeSelf);
        Assert.Equal("tank0_skin0", NotificationPanel._instance.skinImage.sprite.name);

        // Selecting from this notification saves skin "00" and puts it on the player sprite.
        g.Do("press NotificationPanel.SelectSkin");
        Assert.Equal("00", PlayerPrefs.GetString("SelectCurrentTankNewSkin"));
        Assert.Equal("tank0_skin0", UIManager._instance.playerSprite.sprite.name);
    }
}
