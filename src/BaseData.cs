/*
 * Base class for tank-world components; each one writes its own fields to storage through
 * SaveData.
 */
using UnityEngine;

public abstract class BaseData : TankWorldBase {

	public abstract void SaveData();
}
