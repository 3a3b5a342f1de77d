/*
 * When the static openDebug is false, Awake destroys this object. When it is true, Awake activates
 * every direct child instead.
 */
using UnityEngine;

public class DebugObject : MonoBehaviour {

	private static bool openDebug = false;

	private void Awake ()
    {
        if (openDebug)
        {
            for (int i = 0, iMax = transform.childCount; i < iMax; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        else
        {
            Destroy(gameObject);
        }
	}
}
