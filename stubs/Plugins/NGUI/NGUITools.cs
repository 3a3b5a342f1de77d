// Replacement for NGUI: NGUITools helpers the game calls.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T c = t.GetComponent<T>();
			if (c != null) return c;
		}
		return null;
	}
}
