/*
 * Holds all saved pairs in one static string dictionary that is loaded on first use, with the same
 * in-memory setters, getters and "key,value" line format as BelrevioDB. It persists through
 * ES2.Save and ES2.Load with encryption on and the UID as password. The UID is pinned in
 * PlayerPrefs on first use, so the password stays the same across runs. When the main file cannot
 * be loaded, the failure is reported through BugCollector, the unreadable file is copied aside,
 * and a backup file with a fixed password is tried.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

public class ES2DB : BaseDataBase
{
    #region SaveSystem

    /// <summary>
    /// Shared by every instance, and null until Dic first loads it.
    /// </summary>
    private static Dictionary<string, string> dic;

    private static string uid;

    #endregion


    public override void SetInt(string key, int v)
    {
        if (Dic.ContainsKey(key))
        {
            Dic[key] = v.ToString();
        }
        else
        {
            Dic.Add(key, v.ToString());
        }
    }

    public override void SetBool(string key, bool v)
    {
        if (Dic.ContainsKey(key))
        {
            Dic[key] = v.ToString();
        }
        else
        {
            Dic.Add(key, v.ToString());
        }
    }

    public override void SetString(string key, string v)
    {
        if (Dic.ContainsKey(key))
        {
            Dic[key] = v;
        }
        else
        {
            Dic.Add(key, v);
        }
    }

    /// <summary>
    /// Missing keys give -1 here, and false or null from the getters below.
    /// </summary>
    public override int GetInt(string key)
    {
        if (Dic.ContainsKey(key))
        {
            return int.Parse(Dic[key]);
        }
        else
        {
            return -1;
        }
    }


    public override bool GetBool(string key)
    {
        if (Dic.ContainsKey(key))
        {
            return bool.Parse(Dic[key]);
        }
        else
        {
            return false;
        }
    }


    public override string GetString(string key)
    {
        if (Dic.ContainsKey(key))
        {
            return Dic[key];
        }
        else
        {
            return null;
        }
    }


    public override bool HasKey(string key)
    {
        return Dic.ContainsKey(key);
    }


    public override void DeleteKey(string key)
    {
        Dic.Remove(key);
    }


    /// <summary>
    /// Clears the store and saves at once, overwriting the file with an empty data string.
    /// </summary>
    public override void DeleteAll()
    {
        Dic.Clear();
        SaveDB();
    }

    public override void SaveDB()
    {
        var stringData = ConvertDictionaryToString(Dic);
        EncryptTextToFile(stringData);
        print("ES2 db saved");
    }

    #region SaveSystem

    /// <summary>
    /// A missing file is reported with the device identifier and yields an empty dictionary. The
    /// file is created only when SaveDB runs.
    /// </summary>
    private static Dictionary<string, string> Dic
    {
        get
        {
            if (dic == null)
            {
                if (File.Exists(DBFileName))
                {
                    print("UID length:" + UID.Length);

                    var data = DecryptTextFromFile();
                    print("The DB key and values:\n" + data);
                    dic = ConvertStringToDictionary(data);
                    
                }
                else
                {
                    BugCollector.CollectBug("UID:" + SystemInfo.deviceUniqueIdentifier);
                    dic = new Dictionary<string, string>();
                }
            }
            return dic;
        }
        set { dic = value; }
    }

    /// <summary>
    /// Same serialisation as BelrevioDB: one "key,value" line per pair with a non-empty key. A
    /// value containing '\n' splits into separate lines when loaded.
    /// </summary>
    private static string ConvertDictionaryToString(Dictionary<string, string> dict)
    {
        string s = string.Empty;
        print("一共有:" + dic.Count + "个键值 存储");
        foreach (var pair in dict)
        {
            if (!string.IsNullOrEmpty(pair.Key))
            {
                s += pair.Key + "," + pair.Value +"\n";
            }

        }

        var indexOfLastNewLine = s.LastIndexOf('\n');
        if (dict.Count > 0 && indexOfLastNewLine + 1 == dict.Count)
        {
            s = s.Remove(indexOfLastNewLine, 1);
        }

        return s;
    }

    /// <summary>
    /// Splits at the first comma only, so values keep any further commas. The first occurrence of a
    /// key wins.
    /// </summary>
    private static Dictionary<string, string> ConvertStringToDictionary(string[] ss)
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();

        foreach (var s in ss)
        {
            string[] arr = s.Split(new char[] { ',' }, 2);
            if (arr.Length == 2 && !dict.ContainsKey(arr[0]) && !string.IsNullOrEmpty(arr[0]))
            {
                dict.Add(arr[0], arr[1]);
            }
        }

        return dict;
    }

    #endregion

    #region SaveSystem
    /// <summary>
    /// On first run the raw deviceUniqueIdentifier is stored under PlayerPrefs "UID" and read back
    /// on later runs, so the password does not follow later changes to the device identifier.
    /// Dashes are removed after reading.
    /// </summary>
    private static string UID
    {
        get
        {
            if (string.IsNullOrEmpty(uid))
            {
                string _uid = string.Empty;
                if (!PlayerPrefs.HasKey("UID"))
                {
                    PlayerPrefs.SetString("UID", SystemInfo.deviceUniqueIdentifier);
                    _uid = SystemInfo.deviceUniqueIdentifier;
                }
                else
                {
                    _uid = PlayerPrefs.GetString("UID");
                }
                
                _uid = _uid.Replace("-", string.Empty);
                uid = _uid;
            }
            // If the PlayerPrefs entry has since been deleted, it is rewritten with the stripped
            // value. Stripping again on a later run changes nothing, so the password stays the
            // same.
            if (!PlayerPrefs.HasKey("UID"))
            {
                PlayerPrefs.SetString("UID", uid);
            }
            return uid;
        }
    }

    /// <summary>
    /// Fixed password for the backup file, the same on every device.
    /// </summary>
    private static string KeyForBak
    {
        get { return "BACKUP_PASSWORD_PLACEHOLDER"; }
    }

    #endregion

    #region EncryptOrDecrypt
    private static void EncryptTextToFile(string Data)
    {
        print("****EncryptTextToFile****");
        print("Key length:" + UID.Length);
        print("****End****");

        // The data goes under tag "Data" in DBFileName with UID as password. Loading must use the
        // same path, tag and password.
        ES2.Save(Data, DBFileName + "?encrypt=true&password=" + UID + "&tag=Data");
    }

    private static string[] DecryptTextFromFile()
    {
        print("****DecryptTextFromFile****");
        print("Key length:" + UID.Length);
        print("****End****");
        string data = string.Empty;
        try
        {
            // If this load throws, the exception and device identifier are reported, the bad file
            // overwrites DBSickFileName, and the backup is tried with KeyForBak. With no backup,
            // data stays empty and an empty array results. An exception from the backup load is
            // not caught here.
            data = ES2.Load<string>(DBFileName + "?encrypt=true&password=" + UID + "&tag=Data");
        }
        catch (Exception e)
        {
            Debug.Log(e);

            BugCollector.CollectBug(e.ToString());
            
            BugCollector.CollectBug("UID:" + SystemInfo.deviceUniqueIdentifier);

            File.Copy(DBFileName, DBSickFileName, true);

            if (File.Exists(DBBakFileName))
            {
                data = ES2.Load<string>(DBBakFileName + "?encrypt=true&password=" + KeyForBak + "&tag=Data");
            }
        }

        // Keeps only non-empty lines that contain a comma, the same filter BelrevioDB applies
        // while reading its stream.
        var strings = data.Split('\n');
        var all = new List<string>();
        foreach (var s in strings)
        {
            if (!string.IsNullOrEmpty(s) && s.Contains(","))
            {
                print(s);

                all.Add(s);
            }
        }
        print("共有" + all.Count + "个键值读取");
        return all.ToArray();
    }

    #endregion

}
