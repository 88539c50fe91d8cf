/*
 * Keeps the player's chip count in PlayerPrefs together with an in-memory copy. It also decides
 * whether a daily gift is due and holds a login flag.
 */
using System;

public static class GameConstans
{
    public static int Chips = 0;
    public const string ANDROID_URL = "https://play.google.com/store/apps/details?id=com.example.up7down7";
    public const string IOS_URL = "https://itunes.apple.com/us/app/7-up-7-down-poker-game/idYOUR_APP_ID?ls=1&mt=8";
    private static bool Login;

    public static int GetChips()
    {
        // With no saved value the default is GameConstant.SILVER, and the result also refreshes
        // Chips.
        Chips = UnityEngine.PlayerPrefs.GetInt("Chips", GameConstant.SILVER);
        return Chips;
    }

    public static void SetChips(int chips)
    {
        UnityEngine.PlayerPrefs.SetInt("Chips", chips);
        Chips = chips;
        // Saves at once, so the new count does not wait for a later save.
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns true on the very first call and whenever a full day has passed since the stored
    /// time, and in both cases it stores the current time. For example, stored at 10:00 and checked
    /// at 09:00 the next day gives 23 hours, so Days is 0 and the result is false.
    /// </summary>
    public static bool GiftCheck()
    {
        if (UnityEngine.PlayerPrefs.HasKey("PlayDate"))
        {
            string lastDayText = UnityEngine.PlayerPrefs.GetString("PlayDate", null);
            // The time is stored and parsed as text in the current culture's format.
            DateTime lastDay = Convert.ToDateTime(lastDayText);
            DateTime now = DateTime.Now;
            UnityEngine.Debug.Log("LastDay: " + lastDay);
            UnityEngine.Debug.Log("CurrDay: " + now);
            TimeSpan span = now.Subtract(lastDay);
            if (span.Days >= 1)
            {
                UnityEngine.Debug.Log("New Reward!");
                UnityEngine.PlayerPrefs.SetString("PlayDate", Convert.ToString(now));
                UnityEngine.PlayerPrefs.Save();
                return true;
            }
            return false;
        }
        UnityEngine.PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now));
        UnityEngine.PlayerPrefs.Save();
        return true;
    }

    /// <summary>
    /// Wraps the private Login flag.
    /// </summary>
    public static bool _login
    {
        get
        {
            return Login;
        }
        set
        {
            Login = value;
        }
    }
}
