/*
 * Switches the inherited light component and the ambient intensity on or off together;
 * closeLightAtStart makes the scene begin dark.
 */
using UnityEngine;

public class LightController : TankWorldBase
{
    public static LightController instance;

    public bool closeLightAtStart;

    void Awake()
    {
        instance = this;
        if (closeLightAtStart)
        {
            OpenLight(false);
        }
    }

    public void OpenLight(bool open)
    {
        lightCpnt.enabled = open;
        RenderSettings.ambientIntensity = open ? 1 : 0;
    }
}
