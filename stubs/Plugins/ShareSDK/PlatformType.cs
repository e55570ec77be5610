// Stand-in for ShareSDK's PlatformType: the social platform to share to (Unknown lets the user pick on the share sheet).
namespace cn.sharesdk.unity3d
{
    /// <summary>
    /// Only Unknown is defined here; ShareSDK's enum also lists each platform.
    /// </summary>
    public enum PlatformType
    {
        Unknown = 0
    }
}
