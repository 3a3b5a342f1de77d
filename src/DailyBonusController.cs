/*
 * Tracks a seven-day consecutive login streak in storage through DataBaseController and decides
 * whether the daily bonus view should open. Init compares today with the stored first login day
 * and streak, then advances, resets or keeps the streak. It publishes the results in static fields
 * that the bonus views read. It runs in Awake after optional test overrides, and again on every
 * application resume, and passes its decision to HomeSceneController.shouldOpenDialyBonusView.
 */
using UnityEngine;

public class DailyBonusController : TankWorldBase {

    public static int continuousLogDay;                          //this is real login data
    public static int lastContinuousLogDay;                      // only for showing log days after expired.
    public static bool expired = false;
    public static bool shouldOpenDailyBonusView = false;

    public bool testMode;
    public int testContinuousLogDay;
    public int testFirstLogDay;
    public int testGotDayIndex;
    public bool[] dayBonusGets;


    void Awake()
    {
        DontDestroyOnLoad(this);
        // Test values are written before Init so that Init evaluates them.
        if (testMode)
        {
            TestMode();
        }
        Init();
        if (shouldOpenDailyBonusView)
        {
            HomeSceneController.shouldOpenDialyBonusView = true;
        }
    }

    void Start()
    {
        SystemEventController.onApplicationResume += OnSystemResume;
    }

    void OnDestroy()
    {
        SystemEventController.onApplicationResume -= OnSystemResume;
    }

    void Init()
    {
        int storedContinuousLogDay = DataBaseController.GetDailyBonusContinuousLogDay();
        // A stored value of -1 means no streak yet, so one is started at 0 from today.
        if (storedContinuousLogDay == -1)
        {
            // It's first time lock in.
            DataBaseController.SetDailyBonusContinuousLogDay(0);
            DataBaseController.SetDailyBonusFirstLogDay(SimpleDate.Now());
        }


        SimpleDate nowDate = SimpleDate.Now();
        SimpleDate firstDate = DataBaseController.GetDailyBonusFirstLogDay();
        int currentContinuousLogDay = DataBaseController.GetDailyBonusContinuousLogDay();

        // Days since the first login that the streak has not yet counted. For example, with first
        // login day 100 and streak 2, today 103 gives 1 and the streak becomes 3, today 104 gives
        // 2 and the streak resets, and today 102 gives 0 and only the day-got flag decides.
        int intervalDay = nowDate - firstDate - currentContinuousLogDay;
        print("IntervalDay: " + intervalDay);
        //max is 6, cause 7 days 0 - 6
        if (currentContinuousLogDay <= 6)
        {
            // At streak 6 this branch is skipped, and the next branch excludes 6 as well, so a
            // full streak neither grows nor expires and falls through to the day-got check.
            if (intervalDay == 1 && currentContinuousLogDay < 6)
            {
                // If pass 1 day, meaning login today, then you can get the bonus.
                DataBaseController.SetDailyBonusContinuousLogDay(currentContinuousLogDay + 1);
                shouldOpenDailyBonusView = true;
            }
            //after expired
            else if (intervalDay > 1 && currentContinuousLogDay != 6)
            {
                // The streak restarts at 0 from today; lastContinuousLogDay below keeps the length
                // it had before the reset so the log-day view can show it.
                expired = true;
                DataBaseController.SetDailyBonusFirstLogDay(SimpleDate.Now());
                DataBaseController.SetDailyBonusContinuousLogDay(0);
                shouldOpenDailyBonusView = true;

            }
            else if (DataBaseController.GetDailyBonusDayGot(currentContinuousLogDay))
            {
                shouldOpenDailyBonusView = false;
            }
            else
            {
                shouldOpenDailyBonusView = true;
            }
        }
        //cause if after expired, need show the days after clear
        lastContinuousLogDay = currentContinuousLogDay;

        continuousLogDay = DataBaseController.GetDailyBonusContinuousLogDay();

        print("------If Expired info------");
        print("Expired: " + expired);
        print("LastContinuousLogDay: " + lastContinuousLogDay);

        print("------After Init------");
        PrintInfo();
    }

    void OnSystemResume()
    {
        // Re-checking on resume catches a day change while the app was in the background.
        Init();
        if (shouldOpenDailyBonusView)
        {
            HomeSceneController.shouldOpenDialyBonusView = true;
        }
    }

    void TestMode()
    {
        print("------TestModeChangeBefore------");
        PrintInfo();

        DataBaseController.SetDailyBonusContinuousLogDay(testContinuousLogDay);

        SimpleDate newFirstInstallDate = SimpleDate.Now();
        // Shifts the stored first login day by testFirstLogDay days; a negative value moves it
        // into the past.
        newFirstInstallDate.dayOfYear += testFirstLogDay;
        DataBaseController.SetDailyBonusFirstLogDay(newFirstInstallDate);

        //根据设置，测试三样模式
        for (int i = 0, imax = dayBonusGets.Length; i < imax; ++i)
        {
            DataBaseController.SetDailyBonusDayGot(i, dayBonusGets[i]);
        }

        print("------TestModeChangeAfter------");
        PrintInfo();
    }

    void PrintInfo()
    {
        SimpleDate firstLogDate = DataBaseController.GetDailyBonusFirstLogDay();
        int continousDay = DataBaseController.GetDailyBonusContinuousLogDay();

        print("FirstLogDay: " + firstLogDate);
        print("ContinuousDay: " + continousDay);
    }
}
