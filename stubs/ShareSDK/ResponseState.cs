// Stand-in for cn.sharesdk.unity3d.ResponseState (ShareSDK plug-in): a plain enum.
namespace cn.sharesdk.unity3d
{
    public enum ResponseState { Success = 1, Fail = 2, Cancel = 3 }
}
