// Stand-in for the ShareSDK plug-in (cn.sharesdk.unity3d): records each share and answers Success through shareHandler.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { QQ, WeChatSession, WeChatTimeline, Twitter, Facebook, WhatsApp, Line }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public class Share
        {
            public PlatformType platform;
            public string text, imagePath, url;
        }

        public static List<Share> shares = new List<Share>();

        public EventHandler shareHandler;
        ShareSDKUtils utils;

        void Awake()
        {
            utils = new ShareSDKUtils(this);
        }

        public void ShareContent(int reqID, PlatformType platform, Hashtable content)
        {
            utils.ShareContent(reqID, platform, content);
        }

        public void ShowShareView(int reqID, PlatformType platform, Hashtable content)
        {
            utils.ShowShareView(reqID, platform, content);
        }

        /// <summary>
        /// Every share succeeds at once, inside the ShareContent or ShowShareView call, with an
        /// empty data table, while ShareSDK answers later, after the platform responds, and may
        /// report failure or cancellation.
        /// </summary>
        internal void Shared(int reqID, PlatformType platform, Hashtable content)
        {
            shares.Add(new Share { platform = platform, text = (string)content["content"], imagePath = (string)content["image"], url = (string)content["url"] });
            if (shareHandler != null) shareHandler(reqID, ResponseState.Success, platform, new Hashtable());
        }
    }

    // The platform side of ShareSDK: only sharing is offered here.
    public class ShareSDKUtils : ShareSDKUtilsInterface
    {
        readonly ShareSDK sdk;

        public ShareSDKUtils(ShareSDK sdk) { this.sdk = sdk; }

        public override void ShareContent(int reqID, PlatformType platform, Hashtable content) { sdk.Shared(reqID, platform, content); }
        /// <summary>
        /// No share view is shown, and this shares directly just as ShareContent does.
        /// </summary>
        public override void ShowShareView(int reqID, PlatformType platform, Hashtable content) { sdk.Shared(reqID, platform, content); }

        /// <summary>
        /// Every call other than single-platform sharing throws NotSupportedException here,
        /// including app registration and authorization.
        /// </summary>
        public override void RigisterAppAndSetPlatformConfig(string appKey, Hashtable configs) { throw new NotSupportedException(); }
        public override void Authorize(int reqID, PlatformType platform) { throw new NotSupportedException(); }
        public override void CancelAuthorize(PlatformType platform) { throw new NotSupportedException(); }
        public override bool IsAuthorizedValid(PlatformType platform) { throw new NotSupportedException(); }
        public override bool IsClientValid(PlatformType platform) { throw new NotSupportedException(); }
        public override void GetUserInfo(int reqID, PlatformType platform) { throw new NotSupportedException(); }
        public override void ShareContent(int reqID, PlatformType[] platforms, Hashtable content) { throw new NotSupportedException(); }
        public override void ShowShareMenu(int reqID, PlatformType[] platforms, Hashtable content, int x, int y) { throw new NotSupportedException(); }
        public override void GetFriendList(int reqID, PlatformType platform, int count, int page) { throw new NotSupportedException(); }
        public override void AddFriend(int reqID, PlatformType platform, string account) { throw new NotSupportedException(); }
        public override Hashtable GetAuthInfo(PlatformType platform) { throw new NotSupportedException(); }
        public override void CloseSSOWhenAuthorize(bool open) { throw new NotSupportedException(); }
    }
}
