/*
 * Checks what the game saves and shows at its outer edges: first-launch defaults and their
 * read-back, the sound, vibration and pause settings, panel navigation, outgoing links,
 * leaderboard and consent calls, the back key, the SDK test panel and the tank picker. A TestGame
 * built with an earlier game's prefsFile acts as a restart, so anything asserted there must have
 * been saved by the earlier game. Static counters and lists are read first and compared as
 * differences, so earlier activity does not matter.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HostTests
{
    /// <summary>
    /// This is evaluated on every access, so each test reads its own game's UIManager.
    /// </summary>
    static UIManager UI { get { return UIManager._instance; } }

    [Fact]
    public void FirstLaunchWritesStartingBalancesOnceAndSecondLaunchReadsBackSavedValuesAndSettings()
    {
        using var first = new TestGame();
        Assert.True(UIManager.firstgame);
        // The starting coins are stored in ball data as a string and are parsed here. Both upgrade
        // levels start at 1.
        Assert.Equal(long.Parse(UI.ballData.startingCoin), first.Saved(GamePlayerPrefs.totalCoin));
        Assert.Equal(1, first.Saved(GamePlayerPrefs.levelNumberPower));
        Assert.Equal(1, first.Saved(GamePlayerPrefs.levelNumberRate));
        // The first tank ability, ball ability and ball are unlocked from the very first launch.
        Assert.True(PlayerPrefs.GetInt("TankAbiUnlock0") == 1 && PlayerPrefs.GetInt("BallAbiUnlock0") == 1 && first.Saved("Ball0") == 1);
        Assert.True(UI.homeScreen.activeSelf);
        Assert.Equal(UI.ballData.startingCoin, UI.totalCoin.text);
        Assert.Equal("0", UI.totalGemsHomescreen.text);
        // Home stats show rate and power with one decimal, for example "2.5" and "10.0".
        Assert.Equal(PlatfromController._instance.ballRate.ToString("F1"), HomeStats._instance.firetext.text);
        Assert.Equal(PlatfromController._instance.currentPower.ToString("F1"), HomeStats._instance.powertext.text);
        string power = HomeStats._instance.powertext.text;
        CameraShake shake = CameraShake.instance;
        Assert.True(shake.character.gameObject.activeSelf && !shake.threeModelD.gameObject.activeSelf && !shake.threeDPlane.gameObject.activeSelf);
        // Without a cohort, the camera sits at (0, 0, -10) and the tank row at -2.32.
        Assert.True(Camera.main.transform.position == new Vector3(0, 0, -10) && shake.tankYPos == -2.32f);

        // This value is beyond int range, which checks that the high score survives the restart as
        // a long.
        first.Save(GamePlayerPrefs.highScore, 9876543210123L);
        // As the settings test shows, Soundon mutes and VibrationON disables vibration. Buying a
        // power level spends coins. Together these give the restart non-default values to read
        // back.
        first.Do("press UIManager.Soundon", "press UIManager.VibrationON", "press UIManager.SetStasPanel", "press UIManager.NextLevelPower");
        long coins = first.Saved(GamePlayerPrefs.totalCoin);
        Assert.True(coins < long.Parse(UI.ballData.startingCoin));

        // Reopening on the same prefs file clears firstgame and keeps the changed balances and
        // settings.
        using var second = new TestGame(prefsFile: first.prefsFile);
        Assert.False(UIManager.firstgame);
        Assert.Equal(coins, second.Saved(GamePlayerPrefs.totalCoin));
        Assert.Equal(2, second.Saved(GamePlayerPrefs.levelNumberPower));
        Assert.Equal(9876543210123L, second.Saved(GamePlayerPrefs.highScore));
        // The points booster count was never written, so it reads 0.
        Assert.Equal(0, second.Saved(GamePlayerPrefs.NumberOfPointsBooster));
        Assert.Equal(coins.ToString(), UI.totalCoin.text);
        Assert.NotEqual(power, HomeStats._instance.powertext.text);
        Assert.True(AudioListener.volume == 0 && UI.offsound.activeSelf && !UI.onSound.activeSelf);
        Assert.True(!UIManager.isVibration && UI.offVibration.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsToggleTheirPanelsAndSavedValuesAndPauseStopsTime()
    {
        using var g = new TestGame();
        // The counter is read first, so only the vibration from turning vibration back on is
        // counted.
        int vibrations = Handheld.vibrations;
        g.Do("press UIManager.Soundon");
        // Soundon stores Sound as 1, sets the volume to 0 and shows the off icon. SoundOff
        // reverses all three.
        Assert.True(PlayerPrefs.GetInt("Sound") == 1 && AudioListener.volume == 0 && UI.offsound.activeSelf && !UI.onSound.activeSelf);
        g.Do("press UIManager.SoundOff");
        Assert.True(PlayerPrefs.GetInt("Sound") == 0 && AudioListener.volume == 1 && !UI.offsound.activeSelf && UI.onSound.activeSelf);
        g.Do("press UIManager.VibrationON");
        Assert.True(PlayerPrefs.GetInt("Vib") == 1 && !UIManager.isVibration && !UI.onVibration.gameObject.activeSelf);
        g.Do("press UIManager.VibrationOFF");
        // VibrationOFF stores Vib as 0 and enables vibration. The counter check below shows it
        // also vibrates once.
        Assert.True(PlayerPrefs.GetInt("Vib") == 0 && UIManager.isVibration && UI.onVibration.gameObject.activeSelf);
        Assert.Equal(vibrations + 1, Handheld.vibrations);

        // Pausing sets time scale to 0, so a block read while paused must not move even across a
        // two-second wait.
        g.Do("press UIManager.OnHomeScreen", "wait 2", "press UIManager.PauseGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UI.pause.activeSelf && !UI.gamePlay.activeSelf);
        Transform block = GameObject.FindGameObjectsWithTag("Obstacles")[0].transform;
        float y = block.position.y;
        g.Do("wait 2");
        Assert.Equal(y, block.position.y);
        g.Do("press UIManager.ContinuePlay", "wait 0.5");
        // Continue restores the controller's own timescale rather than 1, and the block resumes
        // falling.
        Assert.Equal(PlatfromController._instance.timescale, Time.timeScale);
        Assert.True(UI.gamePlay.activeSelf && !UI.pause.activeSelf && block.position.y < y);
    }

    [Fact]
    public void NavigationButtonsSwitchTheirPanelsAndModes()
    {
        using var g = new TestGame();
        g.Do("press UIManager.OnSettingOpen");
        Assert.True(UI.settingON.gameObject.activeSelf);
        g.Do("press UIManager.SettingClose");
        Assert.True(!UI.settingON.gameObject.activeSelf && UI.settingOff.gameObject.activeSelf);

        // Pressing PlaySettingIN twice plays IN then Out, so it toggles. The booster panel opens
        // showing zero power boosters.
        g.Do("press UIManager.PlaySettingIN", "press UIManager.PlaySettingIN", "press UIManager.PlayBoosterIN");
        Assert.Equal(new[] { "IN", "Out" }, UI.settingButton.GetComponent<Animator>().played);
        Assert.True(UI.boosterIN && UI.boosterButton.GetComponent<Animator>().currentState == "IN" && UI.numberOfPowerBooster.text == "0");

        g.Do("press UIManager.ModeScreenAvtive");
        Assert.True(UI.modeSelection.activeSelf && !UI.homeScreen.activeSelf);
        g.Do("press UIManager.FlappyMode");
        // Flappy is mode 1 and hides the bounce-down control, while Bounce is mode 0 and shows it.
        // Choosing either mode returns from mode selection to the home screen.
        Assert.True(UIManager.ModeSelected == 1 && !UI.modeSelection.activeSelf && UI.homeScreen.activeSelf && !UI.bounceDown.gameObject.activeSelf);
        g.Do("press UIManager.ModeScreenAvtive", "press UIManager.BounceMode");
        Assert.True(UIManager.ModeSelected == 0 && UI.bounceDown.gameObject.activeSelf);
        g.Do("press UIManager.ModeScreenAvtive", "press UIManager.CloseModeScreen");
        Assert.True(!UI.modeSelection.activeSelf && UI.homeScreen.activeSelf);

        g.Do("press UIManager.ShowBounsScreen");
        Assert.True(UI.bounsScreen.activeSelf);
        g.Do("press UIManager.CloseBounsScreen");
        Assert.False(UI.bounsScreen.activeSelf);
    }

    [Fact]
    public void LinksLeaderboardConsentAndEscapeReachTheirStandIns()
    {
        using var g = new TestGame();
        // The counters are read first so that each press can be checked as an increase of exactly
        // one.
        int gdpr = VoodooSauce.gdprSettingsShownCount, boards = Social.leaderboardShown, calls = AndroidJavaObject.calls.Count;
        g.Do("press UIManager.ClikOnGDPR", "press UIManager.OpenFB", "press UIManager.OpenRateUrl", "press UIManager.ShowLeaderBoard");
        Assert.Equal(gdpr + 1, VoodooSauce.gdprSettingsShownCount);
        // URLs are recorded in press order: first the FB link from ball data, then the rate link
        // built from the app identifier.
        Assert.Equal(new[] { UI.ballData.FBlink, "market://details?id=" + Application.identifier }, Application.openedUrls);
        Assert.Equal(boards + 1, Social.leaderboardShown);

        g.Do("key Escape");
        // On the default platform, Escape sends the app to the background through a Java call and
        // does not quit. On a Windows player it requests quit.
        Assert.Contains("moveTaskToBack", AndroidJavaObject.calls.Skip(calls).Last());
        Assert.False(Application.quitRequested);
        Application.platform = RuntimePlatform.WindowsPlayer;
        g.Do("key Escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SdkTestPanelButtonsReachTheSdkAndNoAdsPurchaseAnswersUnpaid()
    {
        using var g = new TestGame();
        int events = VoodooSauce.trackedEvents.Count, interstitials = VoodooSauce.interstitialsShown, videos = VoodooSauce.rewardedVideosShown;
        g.Do("press VoodooSauceTester.StartGame", "press VoodooSauceTester.FinishGame", "press VoodooSauceTester.CustomEvent");
        string[] tracked = VoodooSauce.trackedEvents.Skip(events).ToArray();
        // Only the OnGameFinished entry is cut to its name before the parenthesis, so its
        // arguments are not compared. The other two entries must match exactly.
        Assert.Equal(new[] { "OnGameStarted", "OnGameFinished", "TrackCustomEvent(My custom event)" }, tracked.Select(t => t.Split('(')[0] == "OnGameFinished" ? "OnGameFinished" : t));

        g.Do("press VoodooSauceTester.ToggleBanner");
        Assert.True(VoodooSauce.bannerShown);
        g.Do("press VoodooSauceTester.ToggleBanner", "press VoodooSauceTester.ShowInterstitial", "press VoodooSauceTester.ShowRewardedVideo");
        Assert.True(!VoodooSauce.bannerShown && VoodooSauce.interstitialsShown == interstitials + 1 && VoodooSauce.rewardedVideosShown == videos + 1);

        g.Do("press VoodooSauceTester.TogglePremium");
        Assert.True(VoodooSauce.IsPremium());
        g.Do("press VoodooSauceTester.TogglePremium");
        // The connecting panel is opened by hand so that the unpaid purchase can be seen closing
        // it. No NoAds key is written, premium stays off and the IAP button remains.
        UI.connectingPanel.gameObject.SetActive(true);
        g.Do("press VoodooSauceTester.Purchase");
        Assert.True(!UI.connectingPanel.gameObject.activeSelf && !PlayerPrefs.HasKey("NoAds") && !VoodooSauce.IsPremium());
        Assert.True(PlatfromController._instance.iapButton.activeSelf);
    }

    /// <summary>
    /// Asserts that exactly one of the three tank previews is active and returns its number from 1
    /// to 3. IndexOf gives 0 to 2, hence the +1.
    /// </summary>
    static int TankShown()
    {
        UnlockNewTank picker = UnlockNewTank._instance;
        bool[] shown = { picker.tank1.gameObject.activeSelf, picker.tank2.gameObject.activeSelf, picker.tank3.gameObject.activeSelf };
        Assert.Equal(1, shown.Count(s => s));
        return System.Array.IndexOf(shown, true) + 1;
    }

    [Fact]
    public void TankPickerStepsTwoThreeTwoSavesTheTankAndShowsItAtTheNextStart()
    {
        using var first = new TestGame();
        Assert.Equal(1, TankShown());
        // Each click moves the picker to the next tank in the sequence 2, 3, 2 and saves that
        // choice under TankNumber at once.
        foreach (int tank in new[] { 2, 3, 2 })
        {
            first.Do("click UnlockNewTank");
            Assert.Equal(tank, TankShown());
            Assert.Equal(tank, PlayerPrefs.GetInt("TankNumber"));
        }

        using var second = new TestGame(prefsFile: first.prefsFile);
        // The restart shows the saved tank 2. There, the first click still shows 2 and the second
        // click saves 3, which a third start then shows.
        Assert.Equal(2, TankShown());
        second.Do("click UnlockNewTank");
        Assert.Equal(2, TankShown());
        second.Do("click UnlockNewTank");
        Assert.Equal(3, PlayerPrefs.GetInt("TankNumber"));

        using var third = new TestGame(prefsFile: first.prefsFile);
        Assert.Equal(3, TankShown());
    }
}
