/*
 * Lights one sprite per day of the login streak; after an expired streak it shows the old streak's
 * days instead, the first in green and the rest in red.
 */
using UnityEngine;

public class DailyBonusLogDayView : BaseViewController
{
    public UISprite[] logSprites;
    private bool inited;
    public override void PresentView(bool present)
    {
        base.PresentView(present);
        if (present)
        {
            Init();
        }
    }

    public void Init()
    {
        // Runs once per instance, so later PresentView calls keep the first layout.
        if (inited)
        {
            return;
        }
        inited = true;
        if (DailyBonusController.expired)
        {
            for (int i = 0, imax = logSprites.Length; i < imax; ++i)
            {
                // Example: lastContinuousLogDay 2 shows sprites 0 to 3, with sprite 0 green,
                // sprites 1 to 3 red and higher sprites hidden.
                if (i <= DailyBonusController.lastContinuousLogDay + 1)
                {
                    logSprites[i].enabled = true;
                    if (i == 0)
                    {
                        logSprites[i].color = new Color(0, 0.87f, 0);
                    }
                    else
                    {
                        logSprites[i].color = new Color(0.87f, 0, 0);
                    }
                }
                else
                {
                    logSprites[i].enabled = false;
                }
            }
        }
        else
        {
            print("ContinuousLogDay: " + DailyBonusController.continuousLogDay);
            for (int i = 0, imax = logSprites.Length; i < imax; ++i)
            {
                // Example: continuousLogDay 3 shows sprites 0 to 3 in green.
                if (i <= DailyBonusController.continuousLogDay)
                {
                    logSprites[i].enabled = true;
                    logSprites[i].color = Color.green;
                }
                else
                {
                    logSprites[i].enabled = false;
                }
            }
        }
    }
}
