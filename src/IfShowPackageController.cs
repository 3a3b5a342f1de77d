/*
 * Fetches from the server which purchase offers to show, caches the answers in static flags, then
 * raises onGetIfShowPackage. The object survives scene loads and fetches again on each application
 * resume. A resume also clears the shown flags for packages 1 and 3. Package1Show and Package3Show
 * combine the server flag with those shown flags, so once a caller marks a package as shown, it
 * stays hidden until the next resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IfShowPackageController : BaseNetReceiver {
	private static bool vipShow;
	private static bool package1Show;
	public static bool package1Showed;
	private static bool package2Show;
	private static bool package3Show;
	public static bool package3Showed;
	private static bool reviewMode;

	public delegate void OnGetIfShowPackage();
	public static event OnGetIfShowPackage onGetIfShowPackage;

	public static bool VipShow {
		get {
			return IfShowPackageController.vipShow;
		}
	}
	public static bool Package1Show {
		get {
			return IfShowPackageController.package1Show && !package1Showed;
		}
	}
	public static bool Package2Show {
		get {
			return IfShowPackageController.package2Show;
		}
	}
	public static bool Package3Show {
		get {
			return IfShowPackageController.package3Show && !package3Showed;
		}
	}
	public static bool ReviewMode {
		get {
			return reviewMode;
		}
	}

	void Start () {
		if (!CommonSwitch.showPackage) {
			Destroy (gameObject);
			return;
		}
		// Kept across scene loads so the resume subscription stays active.
		DontDestroyOnLoad (gameObject);
		SystemEventController.onApplicationResume += OnApplicationResume;
	}

	void OnDestroy () {
		SystemEventController.onApplicationResume -= OnApplicationResume;
	}

	public override void ConnectServer ()
	{
		StartCoroutine (GetIfShowPackage ());
	}

	IEnumerator GetIfShowPackage(){
		string combinUrl = Common.UrlBase + urlShowPackage;
		WWW www = new WWW(combinUrl);
		yield return www;
		//检查错误，如果无错误，执行后面的代码。
		if(www.error !=null)
		{
			print("php请求错误：代码为"+www.error);
		}
		else
		{
			print("valueGet:" + www.text);
			// The reply is parsed into key/value pairs. Keys equal to the vip, package1, package2
			// or package3 ProductID names, or to reviewMode, set their flag true only for the
			// value "1". Other keys are ignored, and a key missing from the reply leaves its flag
			// unchanged. A parse exception is only printed.
			try {
				Dictionary<string, string> dic = Common.GetDicBySimpleData (www.text);
				foreach (var kv in dic) {

					if (kv.Key.Equals (ProductID.vip.ToString ())) {
						vipShow = kv.Value == "1";
					} else if (kv.Key.Equals (ProductID.package1.ToString ())) {
						package1Show = kv.Value == "1";
					} else if (kv.Key.Equals (ProductID.package2.ToString ())) {
						package2Show = kv.Value == "1";
					} else if (kv.Key.Equals (ProductID.package3.ToString ())) {
						package3Show = kv.Value == "1";
					} else if (kv.Key.Equals ("reviewMode")) {
						reviewMode = kv.Value == "1";
					}
				}
			} catch(Exception e) {
				print (e.ToString ());
			}

			// Listeners are notified after every request without a network error, even if parsing
			// threw.
			if (onGetIfShowPackage != null) {
				onGetIfShowPackage ();
			}
		}
	}

	void OnApplicationResume ()
	{
		// The shown flags are cleared at once, before the new request completes.
		StartCoroutine (GetIfShowPackage ());
		package1Showed = false;
		package3Showed = false;
	}
}
