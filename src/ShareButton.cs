/*
 * One animated share button for a single platform. OpenButton(true) schedules OpenObject after the
 * delay, which activates the object and plays the animation forward. OpenButton(false) plays it
 * backward and sets checkAniFinish, so Update deactivates the object once the animation stops.
 * OnClick routes buttonType to the matching ShareController method.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour
{
    public enum ButtonType
    {
        GameCenter,
        Twitter,
        FaceBook,
        Whatsapp,
        Line,
        QQ,
        WeiXin,
        WeiXinCircle
    }

    public ButtonType buttonType;

    public AniController ani;

    public float delay = 0f;

    /// <summary>
    /// True only between a close request and the end of the backward animation.
    /// </summary>
    bool checkAniFinish = false;

    void Update()
    {
        if (checkAniFinish && !ani.IsPlaying)
        {
            gameObject.SetActive(false);
            checkAniFinish = false;
        }
    }

    public void OpenButton(bool open)
    {
        if (open)
        {
            // Invoke finds the method by its string name, so renaming OpenObject breaks this call
            // without a compile error.
            Invoke("OpenObject", delay);
        }
        else
        {
            ani.PlayBack();
            checkAniFinish = true;
        }
    }

    void OpenObject()
    {
        // Clearing the flag stops a pending close from hiding the object that was just reopened.
        checkAniFinish = false;
        gameObject.SetActive(true);
        ani.PlayForward();
    }

    void OnClick()
    {
        switch (buttonType)
        {
            case ButtonType.GameCenter:
                ShareController.Instance.OpenGameCenter();
                break;
            case ButtonType.Twitter:
                ShareController.Instance.ShareToTwitter();
                break;
            case ButtonType.FaceBook:
                ShareController.Instance.ShareToFaceBook();
                break;
            case ButtonType.Whatsapp:
                ShareController.Instance.ShareToWhatsapp();
                break;
            case ButtonType.Line:
                ShareController.Instance.ShareToLine();
                break;
            case ButtonType.QQ:
                ShareController.Instance.ShareToQQ();
                break;
            case ButtonType.WeiXin:
                ShareController.Instance.ShareToWeiXin();
                break;
            case ButtonType.WeiXinCircle:
                ShareController.Instance.ShareToWeiXinCircle();
                break;
        }
    }
}
