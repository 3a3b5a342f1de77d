/*
 * Fetches the announcement text for this build's version once ConnectServer is called, stores it
 * in the static announcement field and raises onGetAnnouncement. The object is removed when
 * announcements are switched off and otherwise persists across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class AnnouncementController : BaseNetReceiver 
{
    public delegate void OnGetAnnouncement(string an);
    public static event OnGetAnnouncement onGetAnnouncement;

    public static string announcement;

    private void Start()
    {
        if (!CommonSwitch.showAnnouncement)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(this);
    }

    private void OnDestroy()
    {
    }

    public override void ConnectServer()
    {
        StartCoroutine(GetAnnouncement(Common.Version, "default"));
    }

    IEnumerator GetAnnouncement(string version, string channel)
    {
        string v = "version=" + version;
        string c = "channel=" + channel;
        // Common.UrlBase is the base, followed by the endpoint fragment and the version and
        // channel parameters.
        string combinUrl = Common.UrlBase + urlGetAnnouncement + v + "&" + c;

        WWW www = new WWW(combinUrl);
        yield return www;
        // On error only a message is printed; announcement keeps its earlier value and no event
        // fires.
        if (www.error != null)
        {
            print("php请求错误：代码为" + www.error);
        }
        else
        {
            announcement = Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(www.text));

            if(onGetAnnouncement != null)
            {
                onGetAnnouncement(announcement);
            }
        }
    }
}
