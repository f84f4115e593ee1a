/*
 * Wraps Unity's PlayerPrefs with fixed key names and typed getters. When a key is absent, a getter
 * writes the supplied default back, so the first read of a key also creates it. Booleans are
 * stored as ints, and longs and doubles as strings.
 */
using UnityEngine;

public static class PlayersPrefCustomised
{
    public static string iap1 = "iap1";
    public static string iap2 = "iap2";
    public static string iap3 = "iap3";
    public static string iap4 = "iap4";
    public static string iap5 = "iap5";
    public static string playerCoins = "playerCoins";
    public static string soundStatus = "soundStatus";
    public static string musicStatus = "musicStatus";
    public static string HighScore = "HighScore";
    /// <summary>
    /// The stored key text differs from the field name; reads and writes go to "TotalAddCoine".
    /// </summary>
    public static string totalcoins = "TotalAddCoine";

    public static string isTutorialMode = "isTutorialMode";
    public static string totalUnlockedLevels = "totalUnlockedLevels";

    public static void ClearAll()
    {
        // Every saved value is deleted only inside the Unity editor; in a built player the call
        // does nothing.
        if (Application.isEditor)
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public static void Remove(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }
    
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void Save()
    {

    }
    
    public static int GetInt(string key, int defaultValue)
    {
        // Example: GetInt("playerCoins", 0) with no saved key stores 0 and returns 0. Later calls
        // read the stored value and ignore the default.
        if (HasKey(key))
            return PlayerPrefs.GetInt(key);
        else
        {
            SetInt(key, defaultValue);
            return defaultValue;
        }
    }

    public static float GetFloat(string key, float defaultValue)
    {
        if (HasKey(key))
            return PlayerPrefs.GetFloat(key);
        else
        {
            SetFloat(key, defaultValue);
            return defaultValue;
        }
    }

    public static string GetString(string key, string defaultValue)
    {
        if (HasKey(key))
            return PlayerPrefs.GetString(key);
        else
        {
            SetString(key, defaultValue);
            return defaultValue;
        }
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        // Any stored int of 1 or more reads as true, and 0 or a negative value as false. SetBool
        // writes only 0 or 1.
        if (HasKey(key))
            return PlayerPrefs.GetInt(key) >= 1 ? true : false;
        else
        {
            SetBool(key, defaultValue);
            return defaultValue;
        }        
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, (value == false) ? 0 : 1);
    }
    
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static void SetLong(string key, long value)
    {
        // PlayerPrefs has no long type, so the value is kept as decimal text in the string store.
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }
    
    public static void SetDouble(string key, double value)
    {
        PlayerPrefs.SetString(key, value.ToString());
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
