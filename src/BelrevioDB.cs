/*
 * Keeps every saved key and value as text in one static dictionary that is loaded from an
 * encrypted file the first time it is used and written back only when SaveDB runs. Setters and
 * getters work purely in memory. SaveDB joins the pairs into "key,value" lines and encrypts them
 * with TripleDES into a file under the persistent data path. The key and IV are cut from the
 * device identifier, so the file can be read back only on a device that reports the same
 * identifier.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

public class BelrevioDB : BaseDataBase
{
    #region SaveSystem

    /// <summary>
    /// Backing field for Dic. It is static, so all instances share one set of pairs, and it stays
    /// null until the first access of Dic loads it.
    /// </summary>
    private static Dictionary<string, string> dic;

    /// <summary>
    /// Cached device identifier with dashes removed, filled on the first read of UID.
    /// </summary>
    private static string uid;

    #endregion


    /// <summary>
    /// Values are stored as text and replace any earlier value under the key. Nothing reaches the
    /// file until SaveDB runs.
    /// </summary>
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

    /// <summary>
    /// Stored as "True" or "False" by bool.ToString, which bool.Parse in GetBool reads back.
    /// </summary>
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
    /// Returns -1 for a missing key, so a stored -1 can only be told apart from an absent key with
    /// HasKey. int.Parse throws if the key holds non-numeric text, such as a value written with
    /// SetString.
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


    /// <summary>
    /// Returns null for a missing key.
    /// </summary>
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


    /// <summary>
    /// Removing an absent key does nothing. Like the setters, the change stays in memory until
    /// SaveDB runs.
    /// </summary>
    public override void DeleteKey(string key)
    {
        Dic.Remove(key);
    }


    /// <summary>
    /// Unlike the other mutators, this one saves at once, so the file is rewritten with no pairs.
    /// </summary>
    public override void DeleteAll()
    {
        Dic.Clear();
        SaveDB();
    }

    public override void SaveDB()
    {
        // The whole store is serialised each time, and the encrypted text replaces the file rather
        // than being appended to it.
        var stringData = ConvertDictionaryToString(Dic);
        EncryptTextToFile(stringData, KEY, IV);
        print("BelrevioDB saved");
    }

    #region SaveSystem

    /// <summary>
    /// On first use, decrypts and parses the file if it exists, otherwise starts empty. Later reads
    /// return the same dictionary unless the setter replaces it.
    /// </summary>
    private static Dictionary<string, string> Dic
    {
        get
        {
            if (dic == null)
            {
                if (File.Exists(FileName))
                {
                    // These logs read UID, KEY and IV, so a device identifier shorter than 24
                    // characters makes Substring throw here, before any decryption.
                    print("UID length:" + UID.Length);
                    print("KEY:" + KEY.Length);
                    print("IV:" + IV.Length);

                    var data = DecryptTextFromFile(KEY, IV);
                    print("The DB key and values:\n" + data);
                    dic = ConvertStringToDictionary(data);
                    
                }
                else
                {
                    dic = new Dictionary<string, string>();
                }
            }
            return dic;
        }
        set { dic = value; }
    }

    /// <summary>
    /// Builds one "key,value" line per pair and skips pairs with an empty key. For example, {Coin:
    /// 5, VIP: True} becomes "Coin,5\nVIP,True\n" before the check below. A value containing '\n'
    /// comes back as separate lines, and any piece without a comma is dropped on load.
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
    /// Splits each line at its first comma only, so values may contain commas but keys may not;
    /// "Name,a,b" gives key "Name" and value "a,b". Lines without a comma, lines with an empty key,
    /// and repeats of a key already added are skipped, so the first occurrence wins.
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
    /// Computed once per run and cached in uid. Dashes are stripped, so the key and IV slices below
    /// come only from the identifier's other characters.
    /// </summary>
    private static string UID
    {
        get
        {
            if (string.IsNullOrEmpty(uid))
            {
                string _uid = SystemInfo.deviceUniqueIdentifier;
                _uid = _uid.Replace("-", string.Empty);
                uid = _uid;
            }
            return uid;
        }
    }

    /// <summary>
    /// The first 24 ASCII characters give the 24-byte key TripleDES takes as three 8-byte subkeys.
    /// With a 32-character UID these are characters 0 to 23. A new array is built on every read.
    /// </summary>
    private static byte[] KEY
    {
        get
        {
            string keyString = UID.Substring(0, 24);
            return Encoding.ASCII.GetBytes(keyString);
        }
    }

    /// <summary>
    /// The last 8 characters give an 8-byte IV, one TripleDES block. With a 32-character UID these
    /// are characters 24 to 31; with fewer than 32 characters the IV overlaps the key.
    /// </summary>
    private static byte[] IV
    {
        get
        {
            string ivString = UID.Substring(UID.Length - 8, 8);
            return Encoding.ASCII.GetBytes(ivString);
        }
    }

    /// <summary>
    /// The same slices as KEY and IV, but as strings. They are used only by the length logs in the
    /// encrypt and decrypt methods.
    /// </summary>
    private static string KeyString
    {
        get { return UID.Substring(0, 24); }
    }

    private static string IVString
    {
        get { return UID.Substring(UID.Length - 8, 8); }
    }

    /// <summary>
    /// One fixed path serves both reading and writing.
    /// </summary>
    private static string FileName
    {
        get { return Application.persistentDataPath + "/BelrevioDB"; }
    }

    #endregion

    #region EncryptOrDecrypt
    private static void EncryptTextToFile(string Data, byte[] pKey, byte[] pIV)
    {
        print("****EncryptTextToFile****");
        print("Key ByteArrLength:" + Encoding.ASCII.GetBytes(KeyString).Length);
        print("IV ByteArrLength:" + Encoding.ASCII.GetBytes(IVString).Length);
        print("****End****");

        // FileMode.Create truncates an existing file, so a failure after this line leaves the
        // earlier contents gone.
        FileStream fsOutput = File.Open(FileName, FileMode.Create);
        TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
        CryptoStream encStream = new CryptoStream(fsOutput, DES.CreateEncryptor(pKey, pIV), CryptoStreamMode.Write);
        StreamWriter sWriter = new StreamWriter(encStream);
        // WriteLine adds a newline after the data, which the reader treats as the end of the last
        // pair.
        sWriter.WriteLine(Data);
        try
        {
            // Closing the writer flushes it and closes the CryptoStream beneath it, which writes
            // the final block. A failure there is logged, and the streams are still closed below.
            sWriter.Close();
        }
        catch (Exception e)
        {
            print("encryptException");
            Debug.LogException(e);
        }
        encStream.Close();
        fsOutput.Close();
    }

    private static string[] DecryptTextFromFile(byte[] pKey, byte[] pIV)
    {
        print("****DecryptTextFromFile****");
        print("Key ByteArrLength:" + Encoding.ASCII.GetBytes(KeyString).Length);
        print("IV ByteArrLength:" + Encoding.ASCII.GetBytes(IVString).Length);
        print("****End****");

        // OpenOrCreate, although Dic calls this only when the file already exists.
        FileStream fsInput = File.Open(FileName, FileMode.OpenOrCreate);
        TripleDESCryptoServiceProvider DES = new TripleDESCryptoServiceProvider();
        DES.Padding = PaddingMode.None;
        CryptoStream decStream = new CryptoStream(fsInput, DES.CreateDecryptor(pKey, pIV), CryptoStreamMode.Read);
        StreamReader sReader = new StreamReader(decStream);

        var all = new List<string>();
        // Reads until Peek reports the end of the stream. Only non-empty lines containing a comma
        // are kept, and an exception from a read is logged before the loop continues.
        while (sReader.Peek() >= 0)
        {
            try
            {
                var str = sReader.ReadLine();
                if (!string.IsNullOrEmpty(str) && str.Contains(","))
                {
                    print(str);
                    all.Add(str);
                } 
            }
            catch (Exception e)
            {
                print("through the exception: **********");
                Debug.LogException(e);
            }
        }
        // Closed in reverse order of opening: reader, crypto stream, then file.
        sReader.Close();
        decStream.Close();
        fsInput.Close();
        print("共有"+ all.Count +"个键值读取");
        return all.ToArray();
    }

    #endregion

}
