/*
 * Holds the player's progress and settings, persisted in PlayerPrefs and exposed through
 * Player.main. Init must run before anything reads main. LoadConfig then pulls the sign-in and
 * first-run values into fields. The setting properties read and write PlayerPrefs directly, and
 * most setters then run the ExecuteCalls of a matching UserDelegate so listeners can react.
 * Sign-in state is tracked as a count plus the ticks of the last sign-in.
 */
using UnityEngine;
using System;

public class Player{

    public static Player main;
    
    #region GameFirstTime
    private long GameFirstTime;//第一次运行游戏的时间。
    #endregion

    //签到天数
    public int SignDay;

    //签到时间
    private long lastSignTime;

    public static void Init()
    {
        main = new Player();
        main.LoadConfig();
    }


    public void LoadConfig(){
        // A missing or unparsable value yields 0, which the checks below treat as never signed in.
        lastSignTime = UtilTools.LongParse(PlayerPrefs.GetString("lastSignTime"), 0);

        #region GameFirstTime
        GameFirstTime =  UtilTools.LongParse(PlayerPrefs.GetString("GameFirstTime"), 0);
        // On the first run the current ticks are saved, but the field stays 0 for this session, so
        // CheckFirstDay returns true through its zero check until the next launch reads the saved
        // value.
        if (GameFirstTime == 0)
        {
            PlayerPrefs.SetString("GameFirstTime", DateTime.Now.Ticks.ToString());
        }
        #endregion

        SignDay = PlayerPrefs.GetInt("SignDay");
    }

    public void SaveConfig(){
        CSData data = new CSData();
        SaveLoad.SaveData<CSData>(data, typeof(CSData), "CSData.dat");
    }


    /// <summary>
    /// 检查今日是否已经签到
    /// </summary>
    /// <returns></returns>
    public bool CheckTodaySignInState()
    {
        // The check compares only the local calendar date. For example, a sign-in at 23:59 counts
        // as not today one minute later.
        if (lastSignTime == 0)
        {
            return false;
        }
        DateTime lastDate = new DateTime(lastSignTime);
        if (DateTime.Now.Date == lastDate.Date)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// 检查是否为第一天
    /// </summary>
    /// <returns></returns>
    public bool CheckFirstDay()
    {
        if (GameFirstTime == 0)
        {
            return true;
        }

        DateTime lastDate = new DateTime(GameFirstTime);
        if (DateTime.Now.Date == lastDate.Date)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 签到
    /// </summary>
    public void SignIn(Action<int> callBack)
    {
        // The callback receives the incremented count before anything is persisted. For example,
        // SignDay 3 passes 4 and then stores 4. Nothing here resets the count, so it totals every
        // sign-in.
        SignDay++;
        callBack(SignDay);

        lastSignTime = DateTime.Now.Ticks;
        PlayerPrefs.SetString("lastSignTime", lastSignTime.ToString());
        PlayerPrefs.SetInt("SignDay", SignDay);
    }

    /// <summary>
    /// 声音开关
    /// </summary>
    public int SoundOpen
    {
        // A stored value of 1 is what SoundControl treats as sound off. The same applies to
        // MusicOpen.
        get { return PlayerPrefs.GetInt("SoundOpen", 0); }
        set
        {
            PlayerPrefs.SetInt("SoundOpen", value);
            soundChange.ExecuteCalls();
        }
    }

    /// <summary>
    /// 震动开关
    /// </summary>
    public int VideoOpen
    {
        get { return PlayerPrefs.GetInt("VideoOpen", 0); }
        set
        {
            PlayerPrefs.SetInt("VideoOpen", value);
            videoChange.ExecuteCalls();
        }
    }

    /// <summary>
    /// 背景音乐开关
    /// </summary>
    public int MusicOpen
    {
        get { return PlayerPrefs.GetInt("MusicOpen", 0); }
        set
        {
            PlayerPrefs.SetInt("MusicOpen", value);
            musicChange.ExecuteCalls();
        }
    }

    public UserDelegate soundChange = new UserDelegate();
    public UserDelegate videoChange = new UserDelegate();
    public UserDelegate musicChange = new UserDelegate();

    /// <summary>
    /// NO 广告
    /// </summary>
    public bool NoAD
    {
        get { return PlayerPrefs.GetInt("NoAD", 0) == 1; }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("NoAD", 1);
            }
            else
            {
                PlayerPrefs.SetInt("NoAD", 0);
            }
        }
    }



    

    public int Coin
    {
        // A player with no stored coin value starts with 200.
        get { return PlayerPrefs.GetInt("Coin", 200); }
        set
        {
            PlayerPrefs.SetInt("Coin", value);
            coinChange.ExecuteCalls();
        }
    }

    
    public UserDelegate coinChange = new UserDelegate();

    public int Star
    {
        get { return PlayerPrefs.GetInt("Star", 0); }
        set
        {
            PlayerPrefs.SetInt("Star", value);
            starChange.ExecuteCalls();
        }
    }
    public UserDelegate starChange = new UserDelegate();

    public int MaxLevel
    {
        get { return PlayerPrefs.GetInt("MaxLevel", 1); }
        set
        {
            // The stored level only ever rises. For example, with 5 stored, setting 3 is ignored
            // and setting 7 stores 7. The default is 1.
            int myMaxLevel = PlayerPrefs.GetInt("MaxLevel", 1);
            if (myMaxLevel <= value)
            {
                PlayerPrefs.SetInt("MaxLevel", value);
            }
        }
    }

    
}
