/*
 * Abstract contract for the social-sharing utility. Subclasses supply the bodies for registering
 * an app with per-platform config tables, authorizing and revoking, querying authorization and
 * installed clients, fetching user info, auth info and friend lists, adding friends, and sharing
 * directly, through a share menu or through a share view. The asynchronous calls take a
 * caller-chosen reqID that comes back through callbacks, so overlapping requests can be told
 * apart. GetAuthInfo, IsAuthorizedValid and IsClientValid return their answer directly instead.
 * Content and configs are untyped Hashtables, so key names and value types are checked only by the
 * implementing class.
 */
using System;
using System.Collections;

namespace cn.sharesdk.unity3d
{   
    /// <summary>
    /// 此接口用在ShareSDK的工具类模块中(SSDSDK)，此接口实现仅针对unity3d平台；
    /// 如果需要扩展ShareSDKUtils接口，需要在此接口中声明（protected abstract）；
    /// 在ShareSDK类中（put in ShareSDK.cs file）实现定义接口，并定义带有#if的条件编译代码；
    /// </summary>
    public abstract class ShareSDKUtilsInterface
    {

        /// <summary>
        /// 注册App和设置各个平台统计信息（configs的结构可参考.ssdkconfig.xm中的设置）
        /// </summary>
        /// <param name='appKey'>
        /// App key.
        /// </param>
        /// <param name='configs'>
        /// 设置各个平台的配置项.
        /// </param>
        public abstract void RigisterAppAndSetPlatformConfig(string appKey, Hashtable configs);

        /// <summary>
        /// 执行授权的方法
        /// </summary>
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platform'>
        /// 请求授权的目标平台
        /// </param>/
        public abstract void Authorize (int reqID, PlatformType platform);
        
        /// <summary>
        /// 取消授权的方法
        /// </summary>
        /// <param name='platform'>
        /// 取消授权的目标平台
        /// </param>
        public abstract void CancelAuthorize (PlatformType platform);
        
        /// <summary>
        /// 判断授权是否有效（指平台是否授权过，但这种授权是否在有效期内）
        /// </summary>
        /// <returns>
        /// 如果授权是有效的就返回true,否则返回false.
        /// </returns>
        /// <param name='platform'>
        /// 被判断授权是否有效的平台类型。
        /// </param>
        public abstract bool IsAuthorizedValid(PlatformType platform);
        
        /// <summary>
        /// 判断本机是否安装有效的客户端（某些平台是通过调本地客户端API来分享和登陆的，所以SDK提供此方法）
        /// </summary>
        /// <returns>
        /// 本机已安装有效的客户端返回true,否则返回false.
        /// </returns>
        /// <param name='platform'>
        /// 被判断本机是否安装客户端的平台    
        /// </param>
        public abstract bool IsClientValid (PlatformType platform);
        
        /// <summary>
        /// 获取用户资料（必须先进行授权）
        /// </summary>
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platform'>
        /// 请求的目标平台
        /// </param>
        public abstract void GetUserInfo (int reqID, PlatformType platform);
        
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platform'>
        /// 分享的目标平台
        /// </param>
        /// <param name='content'>
        /// 要分享的内容可参考分享接口文档（属性名称可参考ShareContentFields类）
        /// </param>
        public abstract void ShareContent(int reqID, PlatformType platform,Hashtable content);
        
        /// <summary>
        /// 一次对多个平台进行分享（不弹窗，必须已经授权过，常用于已定制分享内容的场合）
        /// </summary>
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platforms'>
        /// 要分享到的目标平台集
        /// </param>
        /// <param name='content'>
        /// 要分享的内容可参考分享接口文档（属性名称可参考ShareContentFields类）
        /// </param>
        public abstract void ShareContent(int reqID, PlatformType[] platforms, Hashtable content);
        
        /// <summary>
        /// 显示出分享菜单列表
        /// </summary>
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platforms'>
        /// 要显示到菜单列表上的平台集
        /// </param>
        /// <param name='content'>
        /// 所要分享的内容，可参考分享接口文档（属性名称可参考ShareContentFields类）
        /// </param>
        /// <param name='x'>
        /// 屏幕的（0,0）点相对CocoaTouch(IOS的）坐标系的X轴
        /// 坐标（左上角为坐标原点）的横坐标偏移量，一般传入触发点击事件的控件事件点的屏幕坐标的x坐标值即可
        /// </param>
        /// <param name='y'>
        /// 屏幕的（0,0）点相对CocoaTouch(IOS的）坐标系的Y轴
        /// 坐标（左上角为坐标原点）的纵坐标偏移量，一般传入触发点击事件的控件事件点的屏幕坐标的y坐标值即可
        /// </param>
        public abstract void ShowShareMenu(int reqID, PlatformType[] platforms, Hashtable content,int x,int y);
        
        /// <summary>
        /// 进入指定平台的分享视图
        /// </summary>
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platform'>
        /// 进行分享的平台
        /// </param>
        /// <param name='content'>
        /// 所分享的内容，可参考分享接口文档（属性名称可参考ShareContentFields类）
        /// </param>
        public abstract void ShowShareView(int reqID, PlatformType platform, Hashtable content);
        
        /// <summary>
        /// 获取朋友列表
        /// </summary>
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platform'>
        /// 请求的目标平台
        /// </param>
        /// <param name='count'>
        /// 要获取的条数（取不超过100）
        /// </param>
        /// <param name='page'>
        /// 分页参数
        /// </param>
        public abstract void GetFriendList (int reqID, PlatformType platform, int count, int page);
        
        /// <summary>
        /// 添加好友
        /// </summary>
        /// <param name='reqID'>
        /// 请求ID,通过回调方法返回，用于标识本次请求，当应用需要在已触发的请求结束之前触发另一个请求时，可以用它作为请求的唯一标识
        /// </param>
        /// <param name='platform'>
        /// 请求的目标平台
        /// </param>
        /// <param name='account'>
        /// 要添加的好友账号
        /// </param>
        public abstract void AddFriend(int reqID, PlatformType platform, String account);

        /// <summary>
        /// 获取用户授权信息（该方法要求要在授权过后调用，用于获取用户账号C等授权相关信息及其它扩展属性）。
        /// </summary>
        /// <param name='platform'>
        /// 请求授权信息的平台类型.
        /// </param>
        public abstract Hashtable GetAuthInfo (PlatformType platform);

        public abstract void CloseSSOWhenAuthorize(bool open);
    }
}
