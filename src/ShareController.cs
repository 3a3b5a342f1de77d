using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;
using System.IO;

public class ShareController : TankWorldBase
{
    static ShareController instance;
    public Texture2D shareTexture;
    private ShareSDK ssdk;

    static string ShareContent
    {
        get
        {
            return Localization.Get("ShareContent");
        }
    }

    static string ShareContentTwitter
    {
        get
        {
            return Localization.Get("ShareContentTwitter");
        }
    }

    public static ShareController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = InstantiateResourceAndSetRoot(ResourcePath.shareController);
                instance = obj.GetComponent<ShareController>();
            }
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        Init();
    }

    void Init()
    {
        ssdk = this.GetComponent<ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;
        DontDestroyOnLoad(gameObject);
    }

    public void ShareToQQ()
    {
        Share(cn.sharesdk.unity3d.PlatformType.QQ);
    }

    public void ShareToWeiXin()
    {
        Share(cn.sharesdk.unity3d.PlatformType.WeChatSession);
    }

    public void ShareToWeiXinCircle()
    {
        Share(cn.sharesdk.unity3d.PlatformType.WeChatTimeline);
    }

    public void ShareToTwitter()
    {
        Share(PlatformType.Twitter);
    }

    public void ShareToFaceBook()
    {
        Share(PlatformType.Facebook);
    }

    public void ShareToWhatsapp()
    {
        Share(PlatformType.WhatsApp);
    }

    public void ShareToLine()
    {
        Share(PlatformType.Line);
    }

    public void ShareToMail()
    {
        FeedbackToMail();
    }

    public void OpenGameCenter()
    {
        GameCenterController.Instance.ShowLeaderboard();
    }

    string ShareTexturePath()
    {
        string path = Application.persistentDataPath + "/ShareTexture.png";

        if (!File.Exists(path))
        {
            File.WriteAllBytes(path,shareTexture.EncodeToPNG());
        }
        return path;
    }

    void Share(cn.sharesdk.unity3d.PlatformType platform)
    {
        Hashtable content = new Hashtable();
        content["content"] = ShareContent;
        content["image"] = ShareTexturePath();
        content["title"] = "Transform Tank";
        content["description"] = ShareContent;
        content["url"] = AccountIDManager.appDownloadURL;
        content["type"] = "8";

        if(platform == PlatformType.Line)
        {
            content["type"] = "0";
            ssdk.ShowShareView(0, PlatformType.Line, content);
            return;
        }

        if (platform == PlatformType.WeChatSession || platform == PlatformType.WeChatTimeline)
        {
            content["content"] = AccountIDManager.appDownloadURL;
        }
        ssdk.ShareContent(0, platform, content);
    }

    void FeedbackToMail()
    {
    }

    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            #if UNITY_ANDROID
            print("fail! error code = " + result["error_code"] +
                    "; error msg = " + result["error_msg"]);
            #elif UNITY_IPHONE
            print("fail! error code = " + result["error_code"] +
                "; error msg = " + result["error_desc"]);
            #endif
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
}
