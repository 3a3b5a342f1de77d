/*
 * Animates a label counting up from zero to a given number. It uses realtimeSinceStartup, so the
 * count is unaffected by Time.timeScale.
 */
using UnityEngine;

public class GrowingNumber : TankWorldBase {
	public static float maxDuration = 1.5f;
	public static int growDeltaNumber = 200;
	public UILabel numberLbl;
	public UILabel lbl;
	public string addString;
	int currentNumber;
	int targetNumber;
	bool startGrowing = false;
	float startTime;
	float targetDuration;

	int targetGrowDeltaNumber;

	void Update () {
		if (startGrowing) {
			// The count grows linearly with the real seconds since the start. It is clamped to the
			// target, and reaching the target also ends the animation.
			currentNumber = (int)(targetGrowDeltaNumber * (Time.realtimeSinceStartup - startTime));
			if (currentNumber >= targetNumber) {
				currentNumber = targetNumber;
				startGrowing = false;
			}
			numberLbl.text = currentNumber.ToString () + addString;
		}
	}

	public void ShowNumber(int number)
	{
		// Zero is shown as a gray dash with no animation.
		if (number == 0) {
			numberLbl.color = TGray;
			if (lbl != null) {
				lbl.color = TGray;
			}
			numberLbl.text = "-";
			return;
		} else {
			numberLbl.color = Color.white;
			if (lbl != null) {
				lbl.color = Color.white;
			}
		}
		currentNumber = 0;
		numberLbl.text = currentNumber.ToString ();
		targetNumber = number;
		startGrowing = true;
		startTime = Time.realtimeSinceStartup;

		// The rate is 200 per second unless that would take longer than 1.5 s. For example, 500
		// would need 2.5 s, so the rate becomes (int)(500/1.5)=333 and the count finishes in about
		// 1.5 s.
		if ((float)number / growDeltaNumber > maxDuration) {
			targetGrowDeltaNumber = (int)(number / maxDuration);
		} else {
			targetGrowDeltaNumber = growDeltaNumber;
		}
	}
}
