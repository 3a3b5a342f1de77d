/*
 * Turns the scene lighting on while pressed and off when released, through the shared light
 * controller.
 */
using UnityEngine;

public class LightSwitch : BaseSwitch
{
    public override void OnPressed()
    {
        LightController.instance.OpenLight(true);
    }

    public override void OnUnpressed()
    {
        LightController.instance.OpenLight(false);
    }

    void PlayAudio()
    {
        if (audioSource != null)
        {
            audioSource.Play();
        }
    }
}
