/*
 * Abstract key-value store for save data with one shared instance, created as ES2DB on first
 * access. The static file paths sit under Application.persistentDataPath. HaseDBExist checks only
 * the main DB file, not the Bak or Sick paths.
 */
using UnityEngine;
using System.IO;

public abstract class BaseDataBase {

	private static BaseDataBase currentDataBase;
	public static BaseDataBase SharedDataBase
	{
		get
		{
			if (currentDataBase == null)
			{
				// Created once and kept for the life of the app, so later calls return the same
				// object.
				currentDataBase = new ES2DB();
			}

			return currentDataBase;
		}
	}

	public static bool HaseDBExist()
	{
		return File.Exists(DBFileName);
	}

	public abstract void SetInt(string key, int v);
	public abstract void SetBool(string key, bool v);
	public abstract void SetString(string key, string v);
	
	public abstract int GetInt(string key);
	public abstract bool GetBool(string key);
	public abstract string GetString(string key);

	public abstract bool HasKey(string key);
	public abstract void DeleteKey(string key);
	public abstract void DeleteAll();

	public abstract void SaveDB();

	public static string DBFileName
	{
		get 
		{
			return Application.persistentDataPath + "/DB";
		}
	}
	public static string DBBakFileName
	{
		get 
		{
			return Application.persistentDataPath + "/DBBak";
		}
	}
	public static string DBSickFileName
	{
		get 
		{
			return Application.persistentDataPath + "/DBSick";
		}
	}

    							 public static void print(object o)		   {				   
    								}		 
}
