/*
 * Shows a modal alert whose text is a localization key, blurs the scene behind it and reports the
 * player's answer through a static event. Awake registers the single live instance, and the static
 * Common* methods reach it, doing nothing when none exists. A plain alert shows one centered
 * confirm button. A query alert shifts confirm left beside a cancel button. Either button first
 * hides the view and then raises onAlertViewCallBack with true or false.
 */
using UnityEngine;

public class AlertView : BaseViewController {

    public static AlertView instance;

    /// <summary>
    /// The enum overload passes key.ToString() as the localization key, so renaming a member
    /// changes the text that is looked up. Alt_NoEnergyUseCube is fixed at 14, while the members
    /// before it run from 0 to 12.
    /// </summary>
    public enum AlertViewKey
    {
        Alt_MissionNotUnlock,
        Alt_TankNotUnlock,
        Alt_PlsUnlockTankFst,
        Alt_CekNetTryAgain,
        Alt_Purchasing,
        Alt_PuchsSucceed,
        Alt_PuchsFailed,
        Alt_AlreadyPuchased,
        Alt_Restoring,
        Alt_RestoreFailed,
        Alt_NoEnoughEnergy,
        Alt_VIPRecommend,
        Alt_DailyBonus,
        Alt_NoEnergyUseCube = 14
    }
    public delegate void OnAlertViewCallBack(bool confirm);
    /// <summary>
    /// Static and shared by every alert, so a subscriber hears the answer to whichever alert is
    /// closed next.
    /// </summary>
    public static event OnAlertViewCallBack onAlertViewCallBack;


    public UILocalize contentLabelLocalize;
    public BasePlayTween confirmButton;
    public BasePlayTween cancelButton;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void ShowAlertView(string key, bool showButton = true)
    {
        // The blur path depends on the scene type, and HideAlertView undoes it the same way with
        // false.
        if (BaseSceneController.GetSceneType() == SceneType.HomeScene)
        {
            CameraController.instance.BlurCameraAndDisableUICamera(true);
        }
        else
        {
            CameraController.instance.BlurGameScene3DCameraAndDisableUICamera(true);
        }

        PresentView(true);

        Vector3 pos = confirmButton.transform.localPosition;

        // Centered for a single-button alert; ShowQueryAlertView moves it to -200 to make room for
        // cancel.
        pos.x = 0;

        confirmButton.transform.localPosition = pos;

        contentLabelLocalize.Key = key;


        // With showButton false only the text is presented and the confirm tween is not played.
        if (showButton)
        {
            confirmButton.PlayTween();
        }
    }

    public void ShowAlertView(AlertViewKey key, bool showButton = true)
    {
        // Only the error-style keys listed here play the error sound before showing.
        switch(key)
        {
            case AlertViewKey.Alt_MissionNotUnlock:
            case AlertViewKey.Alt_TankNotUnlock:
            case AlertViewKey.Alt_PlsUnlockTankFst:
            case AlertViewKey.Alt_CekNetTryAgain:
            case AlertViewKey.Alt_PuchsFailed:
            {
                SoundController.Singleton.error.Play();
                break;
            }

            default:
            {
                break;
            }
        }

        ShowAlertView(key.ToString(), showButton);
    }

    public void ShowQueryAlertView(AlertViewKey key)
    {
        if (BaseSceneController.GetSceneType() == SceneType.HomeScene)
        {
            CameraController.instance.BlurCameraAndDisableUICamera(true);
        }
        else
        {
            CameraController.instance.BlurGameScene3DCameraAndDisableUICamera(true);
        }

        PresentView(true);

        Vector3 pos = confirmButton.transform.localPosition;

        pos.x = -200;

        confirmButton.transform.localPosition = pos;

        contentLabelLocalize.Key = key.ToString();

        confirmButton.PlayTween();
        cancelButton.PlayTween();
    }

    public void HideAlertView()
    {
        if (BaseSceneController.GetSceneType() == SceneType.HomeScene)
        {
            CameraController.instance.BlurCameraAndDisableUICamera(false);
        }
        else
        {
            CameraController.instance.BlurGameScene3DCameraAndDisableUICamera(false);
        }

        // A single-button alert does not play the cancel tween on show, and these activeSelf
        // checks decide which buttons get the reverse tween.
        if(confirmButton.gameObject.activeSelf)
        {
            confirmButton.PlayTween(false);
        }

        if(cancelButton.gameObject.activeSelf)
        {
            cancelButton.PlayTween(false);
        }
        PresentView(false);
    }

    public void OnConfirmButtonClick()
    {
        // Hiding before the callback means a handler that opens a new alert is not closed by this
        // click.
        HideAlertView();

        if (onAlertViewCallBack != null)
        {
            onAlertViewCallBack(true);
        }
    }

    public void OnCancelButtonClick()
    {
        HideAlertView();

        if (onAlertViewCallBack != null)
        {
            onAlertViewCallBack(false);
        }
    }

    public static void CommonShowAlertView(string key, bool showButton = true)
    {
        // Silently ignored when no AlertView is alive.
        if (instance != null)
        {
            instance.ShowAlertView(key, showButton);
        }
    }

    public static void CommonShowAlertView(AlertViewKey key, bool showButton = true)
    {
        if (instance != null)
        {
            instance.ShowAlertView(key, showButton);
        }
    }

    public static void CommonShowQueryAlertView(AlertViewKey key)
    {
        if (instance != null)
        {
            instance.ShowQueryAlertView(key);
        }
    }

    public static void CommonHideAlertView()
    {
        if (instance != null)
        {
            instance.HideAlertView();
        }
    }
}
