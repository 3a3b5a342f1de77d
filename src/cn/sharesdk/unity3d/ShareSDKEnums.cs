/*
 * ShareSDK enumerations with explicit integer values: auth modes start at 1, response states at 0.
 */
namespace cn.sharesdk.unity3d
{
    public enum AuthType
    {
        BOTH = 1,
        SSO = 2,
        WEB = 3,
    }

    public enum ResponseState
    {
        Begin = 0,
        Success = 1,
        Fail = 2,
        Cancel = 3,
    }
}
