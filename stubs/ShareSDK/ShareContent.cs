// Stand-in for cn.sharesdk.unity3d.ShareContent (ShareSDK plug-in): a plain table of the share's fields.
using System.Collections;

namespace cn.sharesdk.unity3d
{
    public class ShareContent
    {
        public readonly Hashtable shareParams = new Hashtable();

        public void SetTitle(string title) { shareParams["title"] = title; }
        public void SetText(string text) { shareParams["text"] = text; }
        public void SetUrl(string url) { shareParams["url"] = url; }
        public void SetTitleUrl(string url) { shareParams["titleUrl"] = url; }
        public void SetImagePath(string path) { shareParams["imagePath"] = path; }
        public void SetShareType(int type) { shareParams["type"] = type; }
    }
}
