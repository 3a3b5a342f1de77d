/*
 * Static string identifiers for external services, the store page and a feedback address.
 * AnalyticsController reads umAppkey when it starts Umeng.
 */
using UnityEngine;

public class AccountIDManager {
	public static string umAppkey = "YOUR_UMENG_APP_KEY";
	public static string shareSDKAppKey = "YOUR_SHARESDK_APP_KEY";
	public static string qqAppID = "YOUR_QQ_APP_ID";
	public static string qqAppKey = "YOUR_QQ_APP_KEY";
	public static string weixinAppID = "YOUR_WEIXIN_APP_ID";
	public static string weixinSecret = "YOUR_WEIXIN_SECRET";
    public static string LeaderBoardID = "YOUR_LEADERBOARD_ID";
    public static string appDownloadURL = "https://play.google.com/store/apps/details?id=com.example.TransformTank";
    public static string feedBackEmail = "feedback@mail.example";
}
