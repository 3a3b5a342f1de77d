/*
 * Static helpers: app version, a fixed market channel, a settable URL base, a parser for simple
 * key-value strings, and lowercase hex MD5 hashing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;


public class Common : MonoBehaviour {

	public static string Version
	{
		get
		{
			return Application.version;
		}
	}

	public static MarketChannel Channel
	{
		get
		{
			return MarketChannel.MIGU;
		}
	}

	private static string urlbase = string.Empty;
	public static string UrlBase
	{
		get
		{
			return urlbase;
		}
		set
		{
			urlbase = value;
		}
	}
	// 以逗号,隔开键值对，以分号;隔开每个键值对 比如data="lvl,100;age,10"
	public static Dictionary<string, string> GetDicBySimpleData(string data)
	{
		// For example, "lvl,100;age,10" gives lvl→100 and age→10. Empty segments and pairs without
		// exactly one comma are skipped, and a repeated key throws from Dictionary.Add.
		string[] datas = data.Split(new char[]{ ';' },StringSplitOptions.RemoveEmptyEntries);
		Dictionary<string, string> dataDic = new Dictionary<string, string>();
		foreach (string valueKeyStr in datas)
		{
			if (!string.IsNullOrEmpty(valueKeyStr))
			{
				string[] valueKey = valueKeyStr.Split(new char[]{ ',' },StringSplitOptions.None);
				if (valueKey.Length == 2)
				{
					dataDic.Add(valueKey[0], valueKey[1]);
				}
			}
		}
		return dataDic;
	}
	/// <summary>
	/// Hashes the Encoding.Default bytes, so non-ASCII input may hash differently across platforms.
	/// Null returns a fixed message instead of a hash.
	/// </summary>
	public static String StrEncrypMd5(String str)
	{
		if (str == null)
		{
			return "加密字符不能为空";
		}
		MD5 md5Hasher = new MD5CryptoServiceProvider();
		byte[] data = Encoding.Default.GetBytes(str);
		byte[] bs = md5Hasher.ComputeHash(data);
		string mdbs = BitConverter.ToString(bs).Replace("-","");
		return mdbs.ToLower();
	}
	/// <summary>
	/// The second pass hashes the 32-character hex text produced by the first.
	/// </summary>
	public static String DoubleEncrypMd5(String str)
	{
		return StrEncrypMd5(StrEncrypMd5(str));
	}
}
