// Stand-in for cn.sharesdk.unity3d.ShareContent (ShareSDK plug-in): the share's fields are not kept: the stand-in shares nothing.
namespace cn.sharesdk.unity3d
{
    public class ShareContent
    {
        public void SetTitle(string title) { }
        public void SetText(string text) { }
        public void SetUrl(string url) { }
        public void SetTitleUrl(string url) { }
        public void SetImagePath(string path) { }
        public void SetShareType(int type) { }
    }
}
