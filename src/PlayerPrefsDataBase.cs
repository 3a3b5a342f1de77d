/*
 * Maps every call straight onto Unity PlayerPrefs with no in-memory copy, so SaveDB has nothing to
 * write.
 */
using UnityEngine;

public class PlayerPrefsDataBase : BaseDataBase {

    public override void SetInt(string key, int v)
    {
        PlayerPrefs.SetInt(key, v);
    }

    /// <summary>
    /// Bools are stored as 1 or 0. GetBool is true only for exactly 1, so a missing key, read as 0,
    /// gives false.
    /// </summary>
    public override void SetBool(string key, bool v)
    {
        PlayerPrefs.SetInt(key, v ? 1 : 0);
    }

    public override void SetString(string key, string v)
    {
        PlayerPrefs.SetString(key, v);
    }

    /// <summary>
    /// Missing keys return the PlayerPrefs defaults: 0 here and an empty string from GetString.
    /// </summary>
    public override int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public override bool GetBool(string key)
    {
        int val = PlayerPrefs.GetInt(key);
        return val == 1;
    }

    public override string GetString(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    public override bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public override void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public override void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    public override void SaveDB()
    {
    }
}
