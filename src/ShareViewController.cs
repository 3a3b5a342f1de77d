/*
 * Shows or hides share buttons according to the current localization language. Chinese gets QQ,
 * WeChat and WeChat circle; Japanese and Korean get Twitter, Facebook and Line; every other
 * language gets Twitter, Facebook and WhatsApp. The gamecenter button is never opened here.
 */
using UnityEngine;

public class ShareViewController : BaseViewController
{
    public ShareButton gamecenter;
    public ShareButton twitter;
    public ShareButton facebook;
    public ShareButton whatsapp;
    public ShareButton line;
    public ShareButton qq;
    public ShareButton weixin;
    public ShareButton weixinCircle;

    public override void PresentView(bool present)
    {
        base.PresentView(present);
        // The language is matched against its display name as a string; any name that does not
        // match exactly falls to the default group.
        switch (Localization.language)
        {
            case "中文":
                qq.OpenButton(present);
                weixin.OpenButton(present);
                weixinCircle.OpenButton(present);
                break;
            case "日本語":
            case "한국어":
                twitter.OpenButton(present);
                facebook.OpenButton(present);
                line.OpenButton(present);
                break;
            default:
                twitter.OpenButton(present);
                facebook.OpenButton(present);
                whatsapp.OpenButton(present);
                break;
        }
    }
}
