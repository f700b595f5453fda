/*
 * Keeps one pack timer that counts elapsed seconds up toward timeLimitInSeconds. It carries that
 * count across pauses and quits through PlayerPrefs, and measures time spent away to drive an
 * offline-earnings panel. On pause or quit, the count and a timestamp are saved. On start or
 * resume, a new timestamp is saved and the gap between the two, in whole seconds, goes into
 * differenceInTimeForPack. StartTime must run after Start has set that gap, because the first call
 * adds the saved count plus the gap into myPacksTimer before the one-second ticks begin.
 */
using UnityEngine;
using System.Text;
using System;
using System.Globalization;

public class SpinTimerManager : MonoBehaviour
{

    public static bool onFirst { get; set; }
    public static double myPacksTimer { get; set; }
    public static SpinTimerManager Instance;

    internal timeADay timeElapsed;
    internal timeADay timeRemaining;

    string packstime;
    private BallData _ballData;
    public static bool isPacksTimeFinished { get; set; }

    public int timeLimitInSeconds { get; set; }

    public DateTime startTime;

    public double tournamentRemainingTime_InSecond_h;

    DateTime currentDate;
    DateTime oldDate;

    bool packtimerOn;
    private static bool increaseDone;

    private void Awake()
    {
        // With background running off, the app does not keep updating when it loses focus, so time
        // away is measured from the saved pause and resume timestamps instead of the one-second
        // ticks.
        Application.runInBackground = false;
        // The first instance survives scene loads and any later copy destroys itself, so only one
        // timer counts.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public BallData ballData
    {
        get
        {
            if (!_ballData)
            {
                _ballData = Resources.Load("BallData") as BallData;
            }
            return _ballData;
        }
    }
    void Start()
    {


        timeAtGameUnpaused = (System.Convert.ToDateTime(System.DateTime.UtcNow));
        PlayerPrefs.SetString("timeAtGameUnpaused", System.DateTime.Now.ToBinary().ToString());
        // The resume key was just written, so this depends only on an earlier quit or pause having
        // saved a pause timestamp. Example: paused at 10:00:00 and resumed at 10:05:30 gives a gap
        // of 330 seconds.
        if (PlayerPrefs.HasKey("timeAtGameUnpaused") && PlayerPrefs.HasKey("timeAtGamePaused"))
        {
            differenceInTimeForPack = ((DateTime.ParseExact(GetString("timeAtGameUnpaused"), "MM-dd-yyyy HH:mm:ss", CultureInfo.CurrentCulture)) - (DateTime.ParseExact(GetString("timeAtGamePaused"), "MM-dd-yyyy HH:mm:ss", CultureInfo.CurrentCulture))).TotalSeconds;

            if (VoodooSauce.GetPlayerCohort() == "OffineEarning")
            {
                CalulateEarning();
            }
        }
    }
    /// <summary>
    /// Turns the ToBinary string stored under the key back into a DateTime and writes it in the
    /// month-day-year format that ParseExact expects. Both sides use the current culture, and the
    /// text drops fractions of a second. Start and OnApplicationPause check HasKey first, because
    /// an empty string cannot be converted.
    /// </summary>
    public string GetString(string currentstring)
    {
        // Convert the stored string (ticks in String) in the PlayerPref to a long value.
        long storedAsLongValue = Convert.ToInt64(PlayerPrefs.GetString(currentstring));

        // Get DateTime corresponding to this (ticks / Datetime.ToBinary ()) stored value
        // and convert it to the "MM-dd-yyyy HH:mm:ss" format.

        string formattedDateTimeString = DateTime.FromBinary(storedAsLongValue).ToString("MM-dd-yyyy HH:mm:ss");
        return formattedDateTimeString;
    }

    void OnApplicationQuit()
    {
        // Saves the quit time and the truncated second count, which Start and
        // GetPacksTimeDifference read on the next launch.
        PlayerPrefs.SetString("timeAtGamePaused", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetInt("mytime", (int)myPacksTimer);


    }
    public void StartTime()
    {
        if (isPacksTimeFinished == false)
        {
            GetPacksTimeDifference();
            // Updates the label once a second from the breakdown that getTimeADayValues keeps.
            InvokeRepeating("ShowPacktimer", 0, 1);
        }
    }
    void ShowPacktimer()
    {
        if (UIManager._instance.showTimer != null)
        {
            UIManager._instance.showTimer.text = timeRemainInDayTimeFormat();
        }
    }
    void GetPacksTimeDifference()
    {
        // onFirst is static, so the saved count and the away gap are added only once per run, even
        // if StartTime is called again.
        if (!onFirst)
        {

            timeAtGameUnpaused = (System.Convert.ToDateTime(System.DateTime.UtcNow));
            PlayerPrefs.SetString("timeAtGameUnpaused", System.DateTime.Now.ToBinary().ToString());

            try
            {
                // Example: 500 saved seconds plus 330 seconds away adds 830 to the current count.
                // If the read throws, myPacksTimer is left as it was.
                myPacksTimer += PlayerPrefs.GetInt("mytime") + differenceInTimeForPack;
                Debug.Log("settime" + myPacksTimer);
            }
            catch (System.Exception)
            {
            }

            // A negative gap, for example from a clock set backward, could push the count below
            // zero, so it is clamped.
            if (myPacksTimer < 0)
            {
                myPacksTimer = 0;
            }

            StartTimer();
            onFirst = true;
        }

    }
    public void SaveCurrentTimeToServer()
    {
        // Restarts the count from zero and stores the UTC start time as text under the "time" key
        // through UIManager.
        myPacksTimer = 0;
        isPacksTimeFinished = false;
        StartTimer();
        packstime = System.DateTime.UtcNow.ToString("MM-dd-yyyy HH:mm:ss");
        UIManager._instance.SetPlayerPrefsValue("time", packstime);

    }
    void StartTimer()
    {
        // The IsInvoking guards stop repeated StartTimer calls from stacking a second one-second
        // tick.
        if (!IsInvoking("IncreasingMyTimer"))
        {
            InvokeRepeating("IncreasingMyTimer", 0f, 1);

        }
        if (!IsInvoking("getTimeADayValues"))
        {
            InvokeRepeating("getTimeADayValues", 0f, 1);

        }
    }


    void IncreasingMyTimer()
    {
        if (!(isPacksTimeFinished))
        {

            myPacksTimer = myPacksTimer + 1;

        }
        CheckJackpotTimerFinished();
    }
    public void CheckJackpotTimerFinished()
    {
        // Compares the truncated count. With a 3600-second limit, the tick that reaches 3600 marks
        // the timer finished, hides the label and cancels both repeats.
        if ((int)myPacksTimer < timeLimitInSeconds)
        {
            isPacksTimeFinished = false;

        }

        else if ((int)myPacksTimer >= timeLimitInSeconds)
        {

            isPacksTimeFinished = true;
            StopTimer();

        }
    }

    void StopTimer()
    {
        packtimerOn = false;

        UIManager._instance.showTimer.transform.transform.gameObject.SetActive(false);

        CancelInvoke("IncreasingMyTimer");
        CancelInvoke("getTimeADayValues");
    }
    public void CollectGift()
    {
        // Only a finished timer can be collected. Collecting resets it to zero, restarts the
        // ticks, shows the label again and refreshes the coin label from the stored total.
        if (isPacksTimeFinished)
        {

            Invoke("StopAnimator", 0.49f);
            isPacksTimeFinished = false;
            myPacksTimer = 0;
            StartTimer();
            UIManager._instance.showTimer.transform.gameObject.SetActive(true);
            long coin = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString());
            UIManager._instance.SetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString(), coin.ToString());
            UIManager._instance.totalCoin.text = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.totalCoin.ToString()).ToString();

            SoundManager._instance.GiftCollect.Play();
        }
    }

    void StopAnimator()
    {
    }

    public void getTimeADayValues()
    {
        timeRemaining.day = getRemTimeSpan(TimeType.Day);
        timeRemaining.hour = getRemTimeSpan(TimeType.Hour);
        timeRemaining.minute = getRemTimeSpan(TimeType.Minute);
        timeRemaining.second = getRemTimeSpan(TimeType.Second);
    }

    enum TimeType
    {
        Second,
        Minute,
        Hour,
        Day
    }

    int getRemTimeSpan(TimeType timeType)
    {
        // Remaining time is the limit minus the count. Example: a limit of 3600 and a count of
        // 1200 leave 2400 seconds, which is 0 hours, 40 minutes and 0 seconds.
        TimeSpan timeSpan = TimeSpan.FromSeconds(timeLimitInSeconds - myPacksTimer);
        return timeType == TimeType.Day ? timeSpan.Days : timeType == TimeType.Hour ? timeSpan.Hours : timeType == TimeType.Minute ? timeSpan.Minutes : timeSpan.Seconds;
    }

    public string timeRemainInDayTimeFormat()
    {
        // Hours, minutes and seconds are each padded to two digits, so the 2400-second example
        // shows as 00:40:00. The day part is not included in the text.
        string timeRemaining_ = this.timeRemaining.hour.ToString("00") + ":" + this.timeRemaining.minute.ToString("00") + ":" + this.timeRemaining.second.ToString("00");
        return timeRemaining_;
    }

    public void IncreaseTimer()
    {
        myPacksTimer += (int)(differenceInTimeForPack);
        if (myPacksTimer < 0)
        {
            myPacksTimer = 0;
        }
    }
    public DateTime timeAtGameUnpaused { get; set; }

    public DateTime timeAtGamePaused { get; set; }
    public double differenceInTimeForPack { get; set; }

    public void CalulateEarning()
    {
        // Gaps of 120 seconds or less show no panel.
        if (differenceInTimeForPack > 120)
        {


            UIManager._instance.offlineEarnigpanel.gameObject.SetActive(true);
            UIManager._instance.offlineEarnigpanel.transform.GetComponent<Animator>().Play("IN");
            // Integer math, left to right: rate level times power level times seconds away,
            // divided by 100 with truncation, then times 30. Levels 5 and 4 with 330 seconds give
            // 6600, then 66, then 1980.
            totalEarn = UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberRate.ToString()) * UIManager._instance.GetPlayerPrefsValue(GamePlayerPrefs.levelNumberPower.ToString()) * (long)differenceInTimeForPack / 100 * 30;
            UIManager._instance.offlineEarningText.text = (UIManager._instance.GetAbreviation(totalEarn));
            UIManager._instance.HideCrosspromo();
            // Time.timeScale is set to zero 0.4 seconds later, after the panel's IN animation has
            // started.
            Invoke("OfflinePanel", 0.4f);
        }
    }
    public long totalEarn;
    void OfflinePanel()
    {
        Time.timeScale = 0;
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        // Pausing saves the same timestamp and count as quitting. Resuming repeats the gap
        // measurement and cohort check from Start.
        if (pauseStatus)
        {
            PlayerPrefs.SetString("timeAtGamePaused", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("mytime", (int)myPacksTimer);
        }
        else if (!pauseStatus)
        {
            timeAtGameUnpaused = (System.Convert.ToDateTime(System.DateTime.UtcNow));
            PlayerPrefs.SetString("timeAtGameUnpaused", System.DateTime.Now.ToBinary().ToString());
            if (PlayerPrefs.HasKey("timeAtGameUnpaused") && PlayerPrefs.HasKey("timeAtGamePaused"))
            {
                differenceInTimeForPack = ((DateTime.ParseExact(GetString("timeAtGameUnpaused"), "MM-dd-yyyy HH:mm:ss", CultureInfo.CurrentCulture)) - (DateTime.ParseExact(GetString("timeAtGamePaused"), "MM-dd-yyyy HH:mm:ss", CultureInfo.CurrentCulture))).TotalSeconds;


                if (VoodooSauce.GetPlayerCohort() == "OffineEarning")
                {
                    CalulateEarning();
                }
            }

        }
    }
    internal struct timeADay
    {
        public int day;
        public int hour;
        public int minute;
        public int second;
    }
}
