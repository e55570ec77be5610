// Stand-in for ShareSDK's ResponseState: how a share ended.
namespace cn.sharesdk.unity3d
{
    /// <summary>
    /// Only Success and Fail exist here; ShareSDK's enum has more states.
    /// </summary>
    public enum ResponseState
    {
        Success = 1,
        Fail = 2
    }
}
