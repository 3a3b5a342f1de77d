/*
 * A static entry point whose only action is printing a test message.
 */
using UnityEngine;

public class PushController : MonoBehaviour {

	public static void ActivatePushFunction() {
		ActivatePush ();
	}

	static void ActivatePush ()
	{
		print ("TestActivePush");
	}
}
