/*
 * Saves an exception string to PlayerPrefs under the first key, built from a fixed prefix, that is
 * not already in use, so earlier reports are kept.
 */
using UnityEngine;

public class BugCollector {
	static string bugException = "Bug_Exception";

	public static void CollectBug(string exStr) {
		int i = 0;
		string storeKey = bugException;
		while (PlayerPrefs.HasKey(storeKey)) {
			++i;
			// Digits pile up rather than replace each other, so the keys tried are the prefix,
			// then prefix plus "1", then prefix plus "12", then prefix plus "123".
			storeKey += i;
		}
		PlayerPrefs.SetString(storeKey, exStr);
	}
}
