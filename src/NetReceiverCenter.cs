/*
 * Persists across scenes, asks the server switch endpoint for the base address, then tells every
 * child network receiver to connect.
 */
using System.Collections;

using UnityEngine;

public class NetReceiverCenter : MonoBehaviour {

	void Start () {
		DontDestroyOnLoad (this);
		StartCoroutine (GetBaseInfo ());
	}
	
	IEnumerator GetBaseInfo()
	{
		WWW www = new WWW (BaseNetReceiver.myUrlBase + "/ServerSwitch.php");
		yield return www;
		// If the reply contains "ip:", everything after it becomes the base address; otherwise the
		// built-in base is used.
		if (www.text.Contains ("ip:")) {
			var ipAddress = www.text.Substring (www.text.IndexOf ("ip:") + 3);
			Common.UrlBase = ipAddress;
		} else {
			Common.UrlBase = BaseNetReceiver.myUrlBase;
		}
		//再请求其他服务器信息
		BaseNetReceiver[] nrs = GetComponentsInChildren<BaseNetReceiver> ();
		// Receivers connect only after Common.UrlBase is set, because their request URLs start
		// from it.
		foreach (var nr in nrs) {
			nr.ConnectServer ();
		}
	}
}
