// Stand-in for cn.sharesdk.unity3d.ContentType (ShareSDK plug-in): the content type codes used.
namespace cn.sharesdk.unity3d
{
    public class ContentType
    {
        public const int Auto = 0;
    }
}
