/*
 * Every two seconds, writes to the label the average frame rate over that span and the lowest and
 * highest smoothed per-frame rates seen, then resets all counters.
 */
using UnityEngine;

public class FPSShow : MonoBehaviour {

	public UILabel label;
	private int frameCount = 0;
	private float timePassed = 0;
	
	private int minFPS = 500;
	private int maxFPS = -500;
	
	void Update()
	{
		frameCount ++;
		timePassed += Time.unscaledDeltaTime;
		
		int tempFps = (int)(1f / Time.smoothDeltaTime);
		
		if (tempFps < minFPS)
		{
			minFPS = tempFps;
		}
		if (tempFps > maxFPS)
		{
			maxFPS = tempFps;
		}
		
		if (timePassed > 2)
		{
			int fps = (int)(frameCount / timePassed);
			label.text = "minFps:" + minFPS + " maxFps:" + maxFPS+ " Fps:" + fps;
			
			// These start values make the next frame's rate replace both the minimum and the
			// maximum.
			minFPS = 500;
			maxFPS = -500;
			
			frameCount = 0;
			timePassed = 0;
		}
	}

}
