/*
 * Awake copies the four inspector prefabs into matching static fields so other code can reach them
 * without a reference. onFireFX has no inspector field and is not set here.
 */
using UnityEngine;

public class PrefabStore : TankWorldBase 
{
	public GameObject prefabDeadFX;
	public GameObject prefabWaterSplash;
	public GameObject prefabWaterFoam;
	public GameObject prefabWaterBubble;
	
	public static GameObject onFireFX;
	public static GameObject deadFX;
	public static GameObject waterSplash;
	public static GameObject waterFoam;
	public static GameObject waterBubble;
	
	void Awake()
	{
		deadFX = prefabDeadFX;
		waterSplash = prefabWaterSplash;
		waterFoam = prefabWaterFoam;
		waterBubble = prefabWaterBubble;
	}
}
