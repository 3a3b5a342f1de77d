/*
 * Keeps its GameObject alive across scene loads once Start has run.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

    #region private methods
    void Start ()
	{
	    DontDestroyOnLoad(gameObject);
    }
    #endregion
}
