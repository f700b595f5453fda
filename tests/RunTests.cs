/*
 * Plays whole runs with scripted drags and waits, checking scoring, game over, restarts,
 * power-ups, the 3D line bonus, boss fights, the tutorial and extra lives. Drag values are screen
 * x positions: 540 leaves the tank at x 0, and every 192 further moves it one unit, as the
 * position asserts show. Tanks are found through PlatfromController.playersList and blocks by the
 * Obstacles tag. WaitUntil polls in game time so that a stuck run fails with a message.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    /// <summary>
    /// Returns the first tank, or null once every tank is gone.
    /// </summary>
    static GameObject Tank { get { return PlatfromController.playersList.FirstOrDefault(); } }

    /// <summary>
    /// Returns the Platfrom component of every block tagged Obstacles, read fresh on each call.
    /// </summary>
    static Platfrom[] Blocks() { return GameObject.FindGameObjectsWithTag("Obstacles").Select(b => b.GetComponent<Platfrom>()).ToArray(); }

    /// <summary>
    /// Advances game time in 0.1 s steps until done holds or the time runs out, then asserts done.
    /// For example, 3 seconds allows about 30 steps. Because done is evaluated on every step and
    /// once more at the end, it must be free of side effects.
    /// </summary>
    static void WaitUntil(TestGame g, Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f) g.Do("wait 0.1");
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    [Theory]
    [InlineData("")]
    [InlineData("3D")]
    public void PlayARun_EndsOnGameOverWithHighScoreSavedAndScoreBankedOnce(string cohort)
    {
        using var g = new TestGame(cohort);
        long coins = g.Saved(GamePlayerPrefs.totalCoin);
        // Ball 1 is selected before the run so its shop colour can be checked on a fired ball.
        PlayerPrefs.SetInt("SelectCurrentBall", 1);
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 5");
        Assert.True(UIManager._instance.gamePlay.activeSelf);
        Assert.False(UIManager._instance.homeScreen.activeSelf);
        Assert.True(PlatfromController.score > 0);
        Assert.NotEmpty(Blocks());
        // The first run uses level 0's block speed.
        Assert.Equal(PlatfromController._instance.levelSystemData.numberOfLevels[0].blockMoveSpeed, PlatfromController._instance.blockMoveSpeed);
        GameObject ball = GameObject.FindGameObjectsWithTag("part").First();
        Assert.Equal(PlatfromController._instance.ShopData.ballShopData[1].ballColor, ball.transform.GetChild(0).GetComponent<SpriteRenderer>().color);

        g.Do("drag 700");
        // A drag to 700 puts the tank at (700 − 540) / 192 ≈ 0.83.
        Assert.Equal(160f / 192f, Tank.transform.position.x, 2);
        WaitUntil(g, () => Tank == null, 3);
        g.Do("wait 1");
        long score = PlatfromController.score;
        Assert.True(UIManager._instance.gameOver.activeSelf);
        Assert.Equal(score, g.Saved(GamePlayerPrefs.highScore));
        Assert.Equal(score.ToString(), UIManager._instance.highScoreNumber.text);
        // The score is added to coins once at game over. A later restart adds nothing more and
        // resets the score to 0.
        Assert.Equal(coins + score, g.Saved(GamePlayerPrefs.totalCoin));

        g.Do("wait 5", "press PlatfromController.StartGame");
        Assert.Equal(coins + score, g.Saved(GamePlayerPrefs.totalCoin));
        Assert.Equal(0, PlatfromController.score);
        Assert.NotNull(Tank);
    }

    [Fact]
    public void RestartFromGameOver_ABossBlockAtTheNewTanksPlaceIsGoneBeforeTheNextFrame()
    {
        using var g = new TestGame();
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 5", "drag 700");
        WaitUntil(g, () => Tank == null, 3);
        g.Do("wait 1");
        Platfrom block = Blocks().First();
        block.bossblock = true;
        // Just above the new tank after the blocks' next fall step: its first upward cast would find it.
        float fall = PlatfromController._instance.levelSystemData.numberOfLevels[0].blockMoveSpeed / 60f;
        Vector3 spawn = PlatfromController._instance.player1.transform.position;
        Collider box = block.GetComponent<Collider>();
        // Moves the block by the target minus the current bottom centre of its collider, so that
        // bottom centre lands 0.32 + fall above the spawn point.
        block.transform.position += spawn + Vector3.up * (0.32f + fall) - new Vector3(box.bounds.center.x, box.bounds.min.y, 0);

        // Restarting must remove that boss block before it reaches the new tank, so a tank exists
        // and no game over shows.
        g.Do("press UIManager.OnHomeScreen", "wait 2");
        Assert.NotNull(Tank);
        Assert.False(UIManager._instance.gameOver.activeSelf);
    }

    [Fact]
    public void PowerUp_FallsAndIsCollectedByTheTank()
    {
        using var g = new TestGame();
        g.Do("press UIManager.OnHomeScreen", "drag 540");
        GameObject power = null;
        // Waits up to 20 s for any pick-up tagged Destroy, SpawnItem or MBall to fall below y
        // −1.75.
        WaitUntil(g, () => (power = new[] { "Destroy", "SpawnItem", "MBall" }.SelectMany(GameObject.FindGameObjectsWithTag)
            .FirstOrDefault(p => p.transform.position.y < -1.75f)) != null, 20);
        // Converts the pick-up's x back to a drag position. For example, x 0.5 becomes 540 + 96 =
        // 636.
        g.Do("drag " + (int)(540 + power.transform.position.x * 192), "wait 0.3");
        Assert.False(power);
        Assert.Equal(1, g.Saved("CollectNummberOfPowerUP"));
        TankController tank = Tank.GetComponent<TankController>();
        // Effect timers totalling more than 7 s show that a power-up effect started.
        Assert.True(tank.timeforRateBalls + tank.timeforPowerBalls + tank.timeforMutipleBalls > 7f);
    }

    [Fact]
    public void PowerTank_AddsItsBonusOnce_AlsoWhileAPowerUpRuns()
    {
        using var g = new TestGame();
        // Tank 1 is unlocked and selected before the run starts.
        PlayerPrefs.SetInt("TankAbiUnlock1", 1);
        PlayerPrefs.SetInt("SelectCurrentTank", 1);
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 1");
        float start = PlatfromController._instance.startBallPower;
        Assert.Equal(start * 2.15f, PlatfromController._instance.currentPower, 3);
        UnityEngine.Object.Instantiate(PlatfromController._instance.powerPowerUp, Tank.transform.position, Quaternion.identity);
        g.Do("wait 1");
        Assert.True(Tank.GetComponent<TankController>().timeforPowerBalls > 0);
        // Tank 1 alone gives 2.15 × start power, and with a power-up the total must be 3.3 ×
        // start. For example, a start of 10 gives 33.
        Assert.Equal(start * 3.3f, PlatfromController._instance.currentPower, 3);
    }

    [Fact]
    public void ThreeD_ABrokenLineGivesItsBonusOnce()
    {
        using var g = new TestGame("3D");
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 2");
        // Reads the private startPrioity double by reflection. The bonus popup is derived from
        // this value.
        var startCount = typeof(Platfrom).GetField("startPrioity", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        float lowest = Blocks().Min(b => b.transform.position.y);
        // Picks the highest-starting ordinary block near the lowest row, leaving out bonus, star
        // and non-destroy blocks.
        Platfrom block = Blocks().Where(b => b.transform.position.y < lowest + 0.3f && !b.bonusBlock && !b.showStar && !b.nonDestroyBlock)
            .OrderByDescending(b => (double)startCount.GetValue(b)).First();
        double start = (double)startCount.GetValue(block);
        Assert.True(start >= 5);
        block.lineNumber = 999;
        block.priorityNumber = 1;
        g.Do("drag " + (int)(540 + block.transform.position.x * 192));
        WaitUntil(g, () => !block.gameObject.activeSelf, 3);
        g.Do("wait 0.1");
        // The expected popup is "+" followed by the abbreviation of start ×
        // givePercentageForPerfect / 100 in long arithmetic. For example, start 40 at 25 gives
        // "+10".
        string bonus = "+" + UIManager._instance.GetAbreviation((long)start * PlatfromController._instance.levelSystemData.givePercentageForPerfect / 100);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<CoinParticleManager>(), c => c.numberText.text == bonus);
        Assert.False(PlatfromController._instance.storedObject.ContainsKey(999));
    }

    [Fact]
    public void BossFight_DropsInMovesFiresAndWhenKilledGivesScoreAndCountsTheSkinMission()
    {
        using var g = new TestGame();
        g.Save(GamePlayerPrefs.levelNumberPower, 5);
        g.Do("press UIManager.OnHomeScreen", "drag 540");
        WaitUntil(g, () => BossManager._instance, 40);
        BossManager boss = BossManager._instance;
        // The boss enters above y 6.8, and only once the score reaches the first wave's MinScore.
        Assert.True(boss.transform.position.y > 6.8f);
        Assert.True(PlatfromController.score >= PlatfromController._instance.levelSystemData.bossWaves[0].MinScore);
        string startNumber = boss.numberText.text;

        WaitUntil(g, () => Blocks().Any(b => b.bossblock), 10);
        // By the time it has fired boss blocks, it has moved off centre, dropped below 4 and
        // changed its number.
        Assert.NotEqual(0f, boss.transform.position.x);
        Assert.True(boss.transform.position.y < 4f);
        Assert.NotEqual(startNumber, boss.numberText.text);
        long scoreBefore = PlatfromController.score;

        // Killing it clears bossSpawn, raises the score, shows a BossDead popup and counts one
        // kill. After that, ordinary blocks spawn above y 4 again.
        WaitUntil(g, () => !boss, 15);
        Assert.False(PlatfromController.bossSpawn);
        Assert.True(PlatfromController.score > scoreBefore);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<CoinParticleManager>(), c => c.name.StartsWith("BossDead"));
        Assert.Equal(1, g.Saved("KilledNumberOfBoss"));
        Assert.NotNull(Tank);
        WaitUntil(g, () => Blocks().Any(b => !b.bossblock && b.transform.position.y > 4f), 5);
    }

    [Fact]
    public void NoBossInCohortWithOutBoss()
    {
        using var g = new TestGame("WithOutBoss");
        g.Save(GamePlayerPrefs.levelNumberPower, 5);
        g.Do("press UIManager.OnHomeScreen", "drag 540");
        WaitUntil(g, () => PlatfromController.score >= PlatfromController._instance.levelSystemData.bossWaves[0].MinScore, 40);
        // In the WithOutBoss cohort, no boss appears for ten seconds after the score passes the
        // first wave's threshold.
        for (int i = 0; i < 10; i++)
        {
            g.Do("wait 1");
            Assert.False(BossManager._instance);
            Assert.False(PlatfromController.bossSpawn);
        }
    }

    [Fact]
    public void TutorialScreens_StepOneToFive_AndTheLastNextStartsTheGame()
    {
        using var g = new TestGame();
        UIManager ui = UIManager._instance;
        // Moving from step 1 to step 2 shows the Back button, and going back to step 1 hides it.
        g.Do("press UIManager.OnTutorialOpen", "press UIManager.OnNextClick");
        Assert.Equal("2/5", ui.tutorialText.text);
        Assert.True(ui.BackButtun.gameObject.activeSelf);
        g.Do("press UIManager.OnBackClicked");
        Assert.Equal("1/5", ui.tutorialText.text);
        Assert.False(ui.BackButtun.gameObject.activeSelf);
        g.Do("press UIManager.ONTutorialClosed");
        Assert.False(ui.tutorialScreen.activeSelf);

        // At step 4 there is still no tank. The last Next closes the tutorial and starts the game
        // with _tutorialStarted left false.
        g.Do("press UIManager.OnTutorialOpen", "press UIManager.OnNextClick", "press UIManager.OnNextClick", "press UIManager.OnNextClick");
        Assert.Equal("4/5", ui.tutorialText.text);
        Assert.Null(Tank);
        g.Do("press UIManager.OnNextClick");
        Assert.Equal("5/5", ui.tutorialText.text);
        Assert.False(ui.NextButtun.gameObject.activeSelf);
        Assert.False(ui.tutorialScreen.activeSelf);
        Assert.True(ui.gamePlay.activeSelf);
        Assert.NotNull(Tank);
        Assert.False(PlatfromController._instance._tutorialStarted);
    }

    [Fact]
    public void TutorialRun_UsesTutorialValues_RespawnsTheTank_AndEndsAtHome()
    {
        using var g = new TestGame();
        long coins = g.Saved(GamePlayerPrefs.totalCoin);
        PlatfromController pc = PlatfromController._instance;
        BallData ballData = UIManager._instance.ballData;
        // The help run takes its ball rate and power from the tutorial values. Its single slow
        // block stops above y 1 and stays there.
        g.Do("press UIManager.OnHelpClick", "drag 540", "drag 900", "wait 3");
        Assert.Equal(ballData.tutorialBallRate, pc.ballRate);
        Assert.Equal(ballData.tutorialBallPower, pc.currentPower);
        Platfrom slowBlock = Assert.Single(Blocks());
        Assert.True(slowBlock.transform.position.y > 1f);
        float stoppedAt = slowBlock.transform.position.y;
        g.Do("wait 1");
        Assert.Equal(stoppedAt, slowBlock.transform.position.y);

        g.Do("drag 540");
        // After normalTutorialBlock is set, the next single block falls low enough that a tank at
        // 540 is destroyed. No game over follows, and a tank respawns with tutorial power.
        WaitUntil(g, () => pc.normalTutorialBlock, 3);
        g.Do("drag 900");
        Platfrom falling = Assert.Single(Blocks());
        WaitUntil(g, () => falling.transform.position.y < -1.5f, 10);
        g.Do("drag 540", "wait 0.3");
        Assert.Null(Tank);
        Assert.False(UIManager._instance.gameOver.activeSelf);
        g.Do("wait 1.5");
        Assert.NotNull(Tank);
        Assert.Equal(ballData.tutorialBallPower, pc.currentPower);
        g.Do("drag 900");
        // A drag to 900 puts the tank at (900 − 540) / 192 = 1.875.
        Assert.Equal(360f / 192f, Tank.transform.position.x, 2);

        g.Do("drag 540");
        // Breaking the final block shows the completion text. After 2.5 s the tutorial is marked
        // done, home is shown, the tank is gone and no coins were banked.
        WaitUntil(g, () => pc.destroyNormalTutorialBlock, 15);
        Assert.True(TutorialManager._instance.completext.gameObject.activeSelf);
        g.Do("wait 2.5");
        Assert.True(UIManager.doneTutorial);
        Assert.True(UIManager._instance.homeScreen.activeSelf);
        Assert.False(UIManager._instance.gameOver.activeSelf);
        Assert.Null(Tank);
        Assert.Equal(coins, g.Saved(GamePlayerPrefs.totalCoin));
    }

    [Fact]
    public void ExtraLife_ContinuesTheSameRun_AndBanksOnlyTheNewPoints()
    {
        using var g = new TestGame();
        long coins = g.Saved(GamePlayerPrefs.totalCoin);
        // One saved life makes the death offer show the give button instead of purchase.
        PlayerPrefs.SetInt(GamePlayerPrefs.NumberOfLife.ToString(), 1);
        g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 10", "drag 300");
        WaitUntil(g, () => Tank == null, 3);
        ExtraLifeManager life = ExtraLifeManager._instance;
        long first = PlatfromController.score;
        Assert.True(UIManager._instance.extraGamelife.activeSelf);
        Assert.True(life.lifeGivebttn.gameObject.activeSelf);
        Assert.False(life.lifepurchasebttn.gameObject.activeSelf);
        Assert.Equal("1", life.lifeCounttetext.text);
        // The first score is already banked at this death, before the life is used.
        Assert.Equal(coins + first, g.Saved(GamePlayerPrefs.totalCoin));

        // Giving a life spends it and continues the run with the same score.
        g.Do("press ExtraLifeManager.GiveLife");
        Assert.Equal(0, PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString()));
        Assert.False(UIManager._instance.gameOver.activeSelf);
        Assert.NotNull(Tank);
        Assert.Equal(first, PlatfromController.score);
        g.Do("wait 8");
        Assert.True(PlatfromController.score > first);

        g.Do("drag 800");
        WaitUntil(g, () => Tank == null, 3);
        long second = PlatfromController.score;
        Assert.True(UIManager._instance.gameOver.activeSelf);
        Assert.True(life.lifepurchasebttn.gameObject.activeSelf);
        Assert.False(life.lifeGivebttn.gameObject.activeSelf);
        Assert.Equal(second, g.Saved(GamePlayerPrefs.highScore));
        // The final balance is the starting coins plus the second score, so the points from before
        // the extra life were banked only once.
        Assert.Equal(coins + second, g.Saved(GamePlayerPrefs.totalCoin));
    }

    [Fact]
    public void DeathWithoutLives_ShowsThePurchaseButton_ABoughtLifeShowsGive_AndTheOfferLapses()
    {
        using (var g = new TestGame())
        {
            g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 5", "drag 300");
            WaitUntil(g, () => Tank == null, 3);
            ExtraLifeManager life = ExtraLifeManager._instance;
            Assert.True(UIManager._instance.extraGamelife.activeSelf);
            Assert.True(life.lifepurchasebttn.gameObject.activeSelf);
            Assert.False(life.lifeGivebttn.gameObject.activeSelf);

            // A life bought from the offer sets the count to 1 and swaps the purchase button for
            // the give button.
            g.Do("press ExtraLifeManager.PurchaseLife", "press UIManager.SelectPoints");
            VoodooSauce.PayNextPurchaseForTest();
            g.Do("press PointButton.OnClick");
            Assert.Equal(1, PlayerPrefs.GetInt(GamePlayerPrefs.NumberOfLife.ToString()));
            Assert.True(life.lifeGivebttn.gameObject.activeSelf);
            Assert.Equal("1", life.lifeCounttetext.text);

            // Left unused for 5.5 s, the offer lapses into game over.
            g.Do("wait 5.5");
            Assert.False(UIManager._instance.extraGamelife.activeSelf);
            Assert.True(UIManager._instance.gameOver.activeSelf);
        }
        // In the IAPWithOutExtralife cohort, a death goes straight to game over even with a life
        // saved.
        using (var g = new TestGame("IAPWithOutExtralife"))
        {
            PlayerPrefs.SetInt(GamePlayerPrefs.NumberOfLife.ToString(), 1);
            g.Do("press UIManager.OnHomeScreen", "drag 540", "wait 5", "drag 300");
            WaitUntil(g, () => Tank == null, 3);
            Assert.True(UIManager._instance.gameOver.activeSelf);
            Assert.False(UIManager._instance.extraGamelife.activeSelf);
        }
    }
}
