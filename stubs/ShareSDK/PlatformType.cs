// Stand-in for cn.sharesdk.unity3d.PlatformType (ShareSDK plug-in): a plain enum of the share platforms used.
namespace cn.sharesdk.unity3d
{
    public enum PlatformType { SinaWeibo = 1, QZone = 6, Facebook = 10, WeChat = 22, WeChatMoments = 23, QQ = 24 }
}
