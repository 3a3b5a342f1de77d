/*
 * Wraps the shared database behind static, typed getters and setters for game progress, purchases,
 * settings and timers. Every call goes through the private forwarding methods at the end to
 * BaseDataBase.SharedDataBase, so the backend decides whether a write stays in memory until SaveDB
 * or is stored straight away. Keys are built by joining the string constants below with stage
 * numbers, level numbers and enum or item names. Several setters raise static events after
 * checking for subscribers. Many getters write a default when their key is missing, so a read can
 * change stored data and fire events.
 */
using UnityEngine;
using System;

public class DataBaseController
{
    #region Key
    /// <summary>
    /// Building blocks for keys: stage 2, level 5 joins to "Stage2Level5Unlocked". Changing any of
    /// these strings means data saved under the old text is no longer found.
    /// </summary>
    internal static string strVIP = "ISVIP";
    internal static string strCanReviveOnce = "CanReviveOnce";
    internal static string strNewComerPack = "NewComerPack";
    public static string strEnergyLike = "EnergyLike";
    public static string strEnergyLikeTimeRemaining = "EnergyLikeTimeRemaining";
    internal static string strLastOpenSecond = "LastOpenSecond";
    internal static string strDailyBonusContinuousLogDays = "DailyBonusContinuousLogDays";
    internal static string strDailyBonusFirstLogDay = "DailyBonusFirstLogDay";
    internal static string strDailyBonusDayGot = "DailyBonusDayGot";
    internal static string strExperience = "Experience";
    internal static string strPlayer = "Player";
    internal static string strRandomMode = "RandomMode";
    internal static string strWinTimes = "WinTimes";
    internal static string strVersion = "Version";
    internal static string strCurrency = "Currency";
    internal static string strCurrentTank = "CurrentTank";
    internal static string strCurrentTankShell = "CurrentTankShell";
    internal static string strCoinCount = "CoinCount";
    internal static string strMachineCubeCount = "MachineCubeCount";
    internal static string strGasolineCount = "GasolineCount";
    internal static string strIsFirstTimeOpenGame = "IsFirstTimeOpenGame";
    internal static string strStage = "Stage";
    internal static string strLevel = "Level";
    internal static string strCount = "Count";
    internal static string strGotCube = "GotCube";
    internal static string strPassed = "Passed";

    internal static string strHasNuclearPower = "HasNuclearPower";
    internal static string strHealth = "Health";
    internal static string strUnlocked = "Unlocked";
    internal static string strArmor = "Armor";
    internal static string strDamage = "Damage";
    internal static string strArmorPierce = "ArmorPierce";
    internal static string strSkill1Level = "Skill1Level";
    internal static string strSkill2Level = "Skill2Level";

    internal static string strScore = "Score";
    internal static string strRandomModeScore = "RandomModeScore";

    internal static string strPushActive = "PushActive";

    internal static string strLiteVersionADPlayed = "LiteVersionADPlayed";

    internal static string strBGMusicOpen = "BGMusicOpen";
    
    #endregion

    /// <summary>
    /// Static events: handlers stay attached until removed, and each setter checks for null before
    /// raising its event.
    /// </summary>
    public delegate void NonParamterDelegate();
    public static event NonParamterDelegate onCurrencyChanged;

    /// <summary>
    /// Receives the tank, the property and the level just stored.
    /// </summary>
    public delegate void TankPropertyChangeDelegate(TankType tankType, TankProperty tankProperty, int propertyLevel);
    public static event TankPropertyChangeDelegate onTankPropertyChanged;

    public delegate void CountChangeDelegate(int c);
    public static event CountChangeDelegate onCoinCountChanged;
    public static event CountChangeDelegate onCubeCountChanged;

    public static event NonParamterDelegate onCurrentTankChanged;
    public delegate void TankTypeDelegate(TankType tType);
    public static event TankTypeDelegate onTankUnlocked;

    public static event NonParamterDelegate onCurrentTankShellChanged;
    public delegate void TankShellDelegate(TankShellType tankShellType);
    public static event TankShellDelegate onTankShellUnlocked;

    public static event NonParamterDelegate onGotVIP;

    public static event NonParamterDelegate onGotPackage1;

    public static event NonParamterDelegate onGotAReviveChance;

    public static void SetCurrentVersion(string version)
    {
        SetString(strVersion, version);
    }

    /// <summary>
    /// Returns an empty string when no version was ever stored, so a first run compares unequal to
    /// any real version.
    /// </summary>
    public static string GetCurrentVersion()
    {
        if (!HasKey(strVersion))
        {
            return string.Empty;
        }

        return GetString(strVersion);
    }

    /// <summary>
    /// Calls DeleteAll on the shared backend. The dictionary-backed databases also save the emptied
    /// store at once.
    /// </summary>
    public static void ClearDataBase()
    {
        DeleteAll();  
    }


    /// <summary>
    /// onGotVIP fires before the flag is written, and only for true, so a handler calling
    /// GetIfIsVIP still sees the old value.
    /// </summary>
    public static void SetIfIsVIP(bool active)
    {
        if (active && onGotVIP != null)
        {
            onGotVIP.Invoke();
        }
        SetBool(strVIP, active);
    }

    public static bool GetIfIsVIP()
    {
        if (!HasKey(strVIP))
        {
            return false;
        }

        return GetBool(strVIP);
    }

    /// <summary>
    /// Unlike SetIfIsVIP, the flag is stored before onGotAReviveChance fires, so handlers read the
    /// new value.
    /// </summary>
    public static void SetCanReviveOnce(bool can)
    {
        SetBool(strCanReviveOnce, can);
        if (can && onGotAReviveChance != null)
        {
            onGotAReviveChance.Invoke();
        }
    }

    public static bool GetCanReviveOnce()
    {
        if (!HasKey(strCanReviveOnce))
        {
            return false;
        }

        return GetBool(strCanReviveOnce);
    }

    /// <summary>
    /// Same order as SetIfIsVIP: onGotPackage1 fires before the flag is stored.
    /// </summary>
    public static void SetNewComerPackGot(bool got)
    {
        if (got && onGotPackage1 != null)
        {
            onGotPackage1.Invoke();
        }
        SetBool(strNewComerPack, got);
    }

    public static bool GetIfNewComerPackGot()
    {
        if (!HasKey(strNewComerPack))
        {
            return false;
        }

        return GetBool(strNewComerPack);
    }

    /// <summary>
    /// With append true this only fills in a default: an existing value is kept and
    /// onCurrencyChanged does not fire. Every setter below that takes append follows the same rule.
    /// </summary>
    public static void SetCurrency(string currency, bool append = false)
    {
        if (append && HasKey(strCurrency))
        {
            return;
        }

        SetString(strCurrency, currency);
        if (onCurrencyChanged != null)
        {
            onCurrencyChanged();
        }
    }

    public static string GetCurrency()
    {
        if (HasKey(strCurrency))
        {
            return GetString(strCurrency);
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// Prices are kept under "IAP_" plus the product id, so pid "gold" maps to "IAP_gold". A
    /// missing price reads as an empty string.
    /// </summary>
    public static void SetIAPPrice(string pid, string price, bool append = false)
    {
        var key = "IAP_" + pid;
        if (append && HasKey(key))
        {
            return;
        }

        SetString(key, price);
    }

    public static string GetIAPPrice(string pid)
    {
        var key = "IAP_" + pid;
        if (!HasKey(key))
        {
            return string.Empty;
        }

        return GetString(key);
    }

    public static void SetCurrentTank(TankType currentTank)
    {
        SetString(strCurrentTank, currentTank.ToString());
        if(onCurrentTankChanged != null)
        {
            onCurrentTankChanged();
        }
    }

    /// <summary>
    /// When the key is missing, stores FireTank, which also raises onCurrentTankChanged, and
    /// returns it. A stored name that is not a TankType member makes Enum.Parse throw.
    /// </summary>
    public static TankType GetCurrentTank()
    {
        if (!HasKey(strCurrentTank))
        {
            SetCurrentTank(TankType.FireTank);
            return TankType.FireTank;
        }

        string tankTypeString = GetString(strCurrentTank);
        TankType tType = (TankType)Enum.Parse(typeof(TankType), tankTypeString);
        return tType;
    }

    public static void SetCurrentTankShell(TankShellType currentTankShell)
    {
        SetString(strCurrentTankShell, currentTankShell.ToString());
        if (onCurrentTankShellChanged != null)
        {
            onCurrentTankShellChanged();
        }
    }

    /// <summary>
    /// Same defaulting as GetCurrentTank, with StandardTankShell, which raises
    /// onCurrentTankShellChanged.
    /// </summary>
    public static TankShellType GetCurrentTankShell()
    {
        if (!HasKey(strCurrentTankShell))
        {
            SetCurrentTankShell(TankShellType.StandardTankShell);
            return TankShellType.StandardTankShell;
        }

        string tankShellTypeString = GetString(strCurrentTankShell);
        TankShellType tType = (TankShellType)System.Enum.Parse(typeof(TankShellType), tankShellTypeString);
        return tType;
    }

    /// <summary>
    /// TankWorldBase.testModeUnlock overrides the stored flag and reports every stage unlocked. A
    /// missing key logs a warning and counts as locked.
    /// </summary>
    public static bool IfStageUnlocked(int stage)
    {
        if (TankWorldBase.testModeUnlock)
        {
            return true;
        }
        var key = strStage + stage + strUnlocked;
        if (!HasKey(key))
        {
            Debug.LogWarning("Can't find key in db:" + key);
            return false;
        }
        return GetBool(strStage + stage + strUnlocked);
    }

    public static bool IfStageLevelUnlocked(int stage, int level)
    {
        if (TankWorldBase.testModeUnlock)
        {
            return true;
        }
        var key = strStage + stage + strLevel + level + strUnlocked;
        if (!HasKey(key))
        {
            Debug.LogWarning("Can't find key in db:" + key);
            return false;
        }
        return GetBool(key);
    }

    /// <summary>
    /// Writes "Stage{n}Unlocked", the key IfStageUnlocked reads.
    /// </summary>
    public static void SetStageUnlocked(int stage, bool unlocked, bool append = false)
    {
        var key = strStage + stage + strUnlocked;
        if (append && HasKey(key))
        {
            return;
        }
        SetBool(key, unlocked);
    }

    /// <summary>
    /// Defaults to unlocking. With append true, an existing entry is left alone whether it is
    /// locked or not.
    /// </summary>
    public static void SetStageLevelUnlocked(int stage, int level, bool unlocked = true, bool append = false)
    {
        var key = strStage + stage + strLevel +  level + strUnlocked;
        if (append && HasKey(key))
        {
            return;
        }
        SetBool(key, unlocked);
    }

    /// <summary>
    /// Passed flags have no test-mode override, unlike the unlocked checks.
    /// </summary>
    public static bool IfStageLevelPassed(int stage, int level)
    {
        var key = strStage + stage + strLevel + level + strPassed;
        if (HasKey(key))
        {
            return GetBool(key);
        }
        else
        {
            return false;
        }
    }

    public static void SetStageLevelPassed(int stage, int level, bool passed = true)
    {
        var key = strStage + stage + strLevel + level + strPassed;
        SetBool(key, passed);
    }

    /// <summary>
    /// Key "StageCount". No default is written, so a missing count comes back as the backend's
    /// missing-int value: -1 from BelrevioDB and ES2DB, 0 from PlayerPrefsDataBase.
    /// </summary>
    public static int GetStageCount()
    {
        return GetInt(strStage + strCount);
    }

    public static void SetStageCount(int count)
    {
        SetInt(strStage + strCount, count);
    }

    /// <summary>
    /// Key such as "Stage3LevelCount", which carries no level number and so cannot clash with the
    /// per-level keys.
    /// </summary>
    public static int GetStageLevelCount(int stage)
    {
        return GetInt(strStage + stage + strLevel + strCount);
    }

    public static void SetStageLevelCount(int stage, int count)
    {
        SetInt(strStage + stage + strLevel + strCount, count);
    }

    /// <summary>
    /// No HasKey check is needed: a missing flag reads as false in BelrevioDB, ES2DB and
    /// PlayerPrefsDataBase alike.
    /// </summary>
    public static bool IfStageLevelGotCube(int stage, int level)
    {
        return GetBool(strStage + stage + strLevel + level + strGotCube);
    }

    public static void SetStageLevelGotCube(int stage, int level, bool got, bool append = false)
    {
        var key = strStage + stage + strLevel + level + strGotCube;
        if (append && HasKey(key))
        {
            return;
        }
        SetBool(key, got);
    }

    /// <summary>
    /// The key is the tank name plus "Unlocked". Test mode overrides it, and a missing key reads as
    /// false.
    /// </summary>
    public static bool IfTankUnlocked(TankType tankType)
    {
        if (TankWorldBase.testModeUnlock)
        {
            return true;
        }
        return GetBool(tankType.ToString() + strUnlocked);
    }

    /// <summary>
    /// Unlocking a tank also unlocks the stage numbered by the tank's enum value and that stage's
    /// level 0, ignoring append. A tank with value 1 sets "Stage1Unlocked" and
    /// "Stage1Level0Unlocked". onTankUnlocked fires whenever the append check is passed, even when
    /// unlocked is false.
    /// </summary>
    public static void SetTankUnlocked(TankType tankType, bool unlocked = true, bool append = false)
    {
        var key = tankType.ToString() + strUnlocked;
        if (append && HasKey(key))
        {
            return;
        }
        SetBool(key, unlocked);
        if (unlocked)
        {
            SetStageUnlocked((int)tankType, true, false);
            SetStageLevelUnlocked((int)tankType, 0, true, false);
        }
        if (onTankUnlocked != null)
        {
            onTankUnlocked(tankType);
        }
    }

    /// <summary>
    /// Creates the entry at level 0 on first read, so callers get 0 rather than the backend's
    /// missing value. No event fires for this default.
    /// </summary>
    public static int GetTankPropertyLevel(TankType tankType, TankProperty tankProperty)
    {
        var key = tankType.ToString() + tankProperty.ToString();
        if (!HasKey(key))
        {
            SetInt(key, 0);
        }
        return GetInt(key);
    }

    public static void SetTankPropertyLevel(TankType tankType, TankProperty tankProperty, int v, bool append = false)
    {
        var key = tankType.ToString() + tankProperty.ToString();
        if (append && HasKey(key))
        {
            return;
        }
        SetInt(key, v);
        if (onTankPropertyChanged != null)
        {
            onTankPropertyChanged(tankType, tankProperty, v);
        }
    }

    /// <summary>
    /// No test-mode override here, unlike IfTankUnlocked.
    /// </summary>
    public static bool IfTankShellUnlocked(TankShellType tankShellType)
    {
        return GetBool(tankShellType.ToString() + strUnlocked);
    }

    public static void SetTankShellUnlocked(TankShellType tankShellType, bool unlocked, bool append = false)
    {
        var key = tankShellType.ToString() + strUnlocked;
        if (append && HasKey(key))
        {
            return;
        }
        SetBool(key, unlocked);
        if (onTankShellUnlocked != null)
        {
            onTankShellUnlocked(tankShellType);
        }
    }

    /// <summary>
    /// No default is written, so a missing count reads as -1 or 0 depending on the backend.
    /// </summary>
    public static int GetCoinCount()
    {
        return GetInt(strCoinCount);
    }

    /// <summary>
    /// onCoinCountChanged receives the new total, not the change.
    /// </summary>
    public static void SetCoinCount(int count, bool append = false)
    {
        if (append && HasKey(strCoinCount))
        {
            return;
        }
        SetInt(strCoinCount, count);
        if (onCoinCountChanged != null)
        {
            onCoinCountChanged(count);
        }
    }

    public static int GetCubeCount()
    {
        return GetInt(strMachineCubeCount);
    }

    /// <summary>
    /// Same rule as SetCoinCount, for strMachineCubeCount and onCubeCountChanged.
    /// </summary>
    public static void SetCubeCount(int count, bool append = false)
    {
        if (append && HasKey(strMachineCubeCount))
        {
            return;
        }
        SetInt(strMachineCubeCount, count);
        if (onCubeCountChanged != null)
        {
            onCubeCountChanged(count);
        }
    }

    /// <summary>
    /// The key is "EnergyLike" plus name. As with the coin count, a missing entry reads as the
    /// backend's missing-int value.
    /// </summary>
    public static int GetEnergylikeCount(string name)
    {
        return GetInt(strEnergyLike + name);
    }

    public static void SetEnergyLikeCount(string name, int count)
    {
        SetInt(strEnergyLike + name, count);
    }

    /// <summary>
    /// Time is kept as whole seconds and returned as float. A missing entry is created as 0.
    /// </summary>
    public static float GetEnergyLikeTimeRemaining(string name)
    {
        var key = strEnergyLikeTimeRemaining + name;
        if (HasKey(key))
        {
            return GetInt(key);
        }
        else
        {
            SetEnergyLikeTimeRemaining(name, 0);
            return 0;
        }
    }

    /// <summary>
    /// The cast drops the fraction, so 12.9 is stored as 12.
    /// </summary>
    public static void SetEnergyLikeTimeRemaining(string name, float t)
    {
        SetInt(strEnergyLikeTimeRemaining + name, (int)t);
    }

    /// <summary>
    /// Stores 0 on first read, so every later read agrees with the backend.
    /// </summary>
    public static int GetScore()
    {
        if (!HasKey(strScore))
        {
            SetInt(strScore, 0);
        }
        return GetInt(strScore);
    }

    public static void SetScore(int v)
    {
        SetInt(strScore, v);
    }

    public static int GetRandomModeScore()
    {
        if (!HasKey(strRandomModeScore))
        {
            SetInt(strRandomModeScore, 0);
        }
        return GetInt(strRandomModeScore);
    }
    public static void SetRandomModeScore(int v)
    {
        SetInt(strRandomModeScore, v);
    }

    public static bool IfPushActive()
    {
        if (!HasKey(strPushActive))
        {
            return false;
        }

        return GetBool(strPushActive);
    }

    public static void SetPushActive(bool active)
    {
        SetBool(strPushActive, active);
    }

    /// <summary>
    /// Stores DateTime.UtcNow.Ticks as a string, since ticks are a long and the int setter cannot
    /// hold them.
    /// </summary>
    public static void SetExitSecond()
    {
        var n = DateTime.UtcNow.Ticks;
        SetString(strLastOpenSecond, n.ToString());
    }

    /// <summary>
    /// If no exit time exists, records now first, so that call returns 0. Otherwise both times are
    /// cut to whole seconds before subtracting: an exit 90.7 seconds ago gives 90 or 91, depending
    /// on where the second boundaries fall.
    /// </summary>
    public static int GetSecondSinceExit()
    {
        if (!HasKey(strLastOpenSecond))
        {
            SetExitSecond();
        }

        var exitSecond = (int)(long.Parse(GetString(strLastOpenSecond)) / TimeSpan.TicksPerSecond);
        var nowSecond = (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond);
        return nowSecond - exitSecond;
    }

    public static void SetDailyBonusContinuousLogDay(int index)
    {
        SetInt(strDailyBonusContinuousLogDays, index);
    }

    /// <summary>
    /// -1 means no streak was ever stored.
    /// </summary>
    public static int GetDailyBonusContinuousLogDay()
    {
        if (!HasKey(strDailyBonusContinuousLogDays))
        {
            return -1;
        }

        return GetInt(strDailyBonusContinuousLogDays);
    }

    public static void SetDailyBonusFirstLogDay(SimpleDate sdate)
    {
        SetString(strDailyBonusFirstLogDay, sdate.ToString());
    }

    /// <summary>
    /// A missing date reads as SimpleDate(-1,-1). A stored value must round-trip through
    /// SimpleDate.ToString and SimpleDate.Parse.
    /// </summary>
    public static SimpleDate GetDailyBonusFirstLogDay()
    {
        if (!HasKey(strDailyBonusFirstLogDay))
        {
            return new SimpleDate(-1,-1);
        }

        return SimpleDate.Parse(GetString(strDailyBonusFirstLogDay));
    }

    /// <summary>
    /// One flag per day index, so day 3 uses "DailyBonusDayGot3". A missing flag reads as false
    /// through GetDailyBonusDayGot.
    /// </summary>
    public static void SetDailyBonusDayGot(int d, bool got)
    {
        SetBool(strDailyBonusDayGot + d.ToString(), got);
    }

    public static bool GetDailyBonusDayGot(int d)
    {
        var key = strDailyBonusDayGot + d.ToString();
        if (!HasKey(key))
        {
            return false;
        }

        return GetBool(key);
    }

    /// <summary>
    /// The key is "Player", the tank name, then "Experience". A missing entry reads as 0 without
    /// being written.
    /// </summary>
    public static void SetPlayerTankExperience(TankType tankType, int ex)
    {
        var key = strPlayer + tankType.ToString() + strExperience;
        SetInt(key, ex);
    }

    public static int GetPlayerTankExperience(TankType tankType)
    {
        var key = strPlayer + tankType.ToString() + strExperience;
        if (!HasKey(key))
        {
            return 0;
        }

        return GetInt(key);
    }

    /// <summary>
    /// The key is "RandomMode", the tank name, then "WinTimes". A missing entry reads as 0 without
    /// being written.
    /// </summary>
    public static void SetRandomModeTankWinTimes(TankType tankType, int times)
    {
        var key = strRandomMode + tankType.ToString() + strWinTimes;
        SetInt(key, times);
    }

    public static int GetRandomModeTankWinTimes(TankType tankType)
    {
        var key = strRandomMode + tankType.ToString() + strWinTimes;
        if (!HasKey(key))
        {
            return 0;
        }

        return GetInt(key);
    }

    /// <summary>
    /// Music defaults to on, and that default is saved on first read.
    /// </summary>
    public static bool IfBGMusicOpen()
    {
        if(!HasKey(strBGMusicOpen))
        {
            SetBGMusicOpen(true);
            return true;
        }

        return GetBool(strBGMusicOpen);
    }
    public static void SetBGMusicOpen(bool open)
    {
        SetBool(strBGMusicOpen, open);
    }

    /// <summary>
    /// Every method above reaches storage only through these forwarders, and none of them calls
    /// SaveDB. With BelrevioDB or ES2DB as the shared database, changes reach disk only when SaveDB
    /// runs.
    /// </summary>
    private static void SetInt(string key, int v)
    {
        BaseDataBase.SharedDataBase.SetInt(key, v);
    }

    private static void SetBool(string key, bool v)
    {
        BaseDataBase.SharedDataBase.SetBool(key, v);
    }

    private static void SetString(string key, string v)
    {
        BaseDataBase.SharedDataBase.SetString(key, v);
    }
    private static int GetInt(string key)
    {
        return BaseDataBase.SharedDataBase.GetInt(key);
    }

    private static bool GetBool(string key)
    {
        return BaseDataBase.SharedDataBase.GetBool(key);
    }

    private static string GetString(string key)
    {
        return BaseDataBase.SharedDataBase.GetString(key);
    }

    private static bool HasKey(string key)
    {
        return BaseDataBase.SharedDataBase.HasKey(key);
    }

    private static void DeleteKey(string key)
    {
        BaseDataBase.SharedDataBase.DeleteKey(key);
    }

    private static void DeleteAll()
    {
        BaseDataBase.SharedDataBase.DeleteAll();
    }
}
