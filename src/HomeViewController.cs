/*
 * When GoToStoreViewButton.gotoStoreView is set, the flag is consumed and the camera animation
 * plays backward instead of using the base behaviour.
 */
using UnityEngine;

public class HomeViewController : BaseViewController
{
    protected override void PlayCameraAnimation(bool present)
    {
        if (GoToStoreViewButton.gotoStoreView)
        {
            GoToStoreViewButton.gotoStoreView = false;
            CameraController.instance.PlayCameraAnimation(false);
        }
        else
        {
            base.PlayCameraAnimation(present);
        }
    }
}
