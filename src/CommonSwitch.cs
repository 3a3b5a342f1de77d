/*
 * Public static feature switches, all true by default, that any code can read or change at run
 * time.
 */
using UnityEngine;

public class CommonSwitch : MonoBehaviour {
	public static bool showAnnouncement = true;
	public static bool showPackage = true;
	public static bool showExchangeCodeButton = true;
	public static bool reviveWithMoney = true;
	public static bool showGiftPackage = true;
}
