/*
 * Persistent singleton that holds the TankData and TankShellData components found under its prefab
 * and looks them up by type.
 */
using UnityEngine;

public class DataController : TankWorldBase {

	private static DataController instance;
	public static DataController SharedDataController
	{
		get
		{
			if (instance == null)
			{
				GameObject newObj = InstantiateResourceAndSetRoot(ResourcePath.dataBase);
				instance = newObj.GetComponent<DataController>();
				// Awake already ran Init during instantiation, so this call returns early through
				// inited.
				instance.Init();
			}
			return instance;
		}
	}

	/// <summary>
	/// Static and null until Init runs, so a lookup before then throws NullReferenceException.
	/// </summary>
	public static TankData[] tankDatas;
	public static TankShellData[] tankShellDatas;

	void Awake()
	{
		instance = this;
		Init();
	}

	private bool inited = false;
	public void Init()
	{
		if (inited)
		{
			return;
		}
		inited = true;

		DontDestroyOnLoad(this);

		tankDatas = GetComponentsInChildren<TankData>();
		tankShellDatas = GetComponentsInChildren<TankShellData>();
	}

	public TankData GetTankData(TankType tankType)
	{
		// Linear scan. If a type repeats, the first match wins; if nothing matches, it returns
		// null.
		foreach (TankData itemData in tankDatas)
		{
			if (itemData.tankType == tankType)
			{
				return itemData;
			}
		}
		return null;
	}

	public TankShellData GetTankShellData(TankShellType tankShellType)
	{
		foreach (TankShellData itemData in tankShellDatas)
		{
			if (itemData.tankShellType == tankShellType)
			{
				return itemData;
			}
		}
		return null;
	}
}
