/*
 * Builds share content and passes it to the ShareSDK component on this object for QQ, QZone,
 * WeChat, WeChat Moments, Sina Weibo and Facebook. Each share attaches an image that is written
 * once to persistent storage from the Icon resource, or a remote image URL if no file could be
 * made. ShareSDK reports each result to ShareResultHandle. That handler starts a coroutine that
 * makes up to two reconnect attempts on the player websocket before acting on the result.
 */
using cn.sharesdk.unity3d;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ShareMgr : Singleton<ShareMgr>
{
    ShareSDK shareSdk;
    // Start is called before the first frame update
    void Start()
    {
        // Start must run before any share call, because it fetches the ShareSDK component and
        // subscribes the result handler.
        shareSdk = this.transform.GetComponent<ShareSDK>();
        shareSdk.shareHandler += ShareResultHandle;
    }

    string Copy2SDpath()
    {
        string toPath = Application.persistentDataPath + "/share.png";
        // The PNG is written only when the file is missing, so later shares reuse it; a changed
        // Icon resource will not replace a file that already exists.
        if (!File.Exists(toPath))
        {
            Texture2D texture = Resources.Load("Icon") as Texture2D;
            // The as cast gives null when Icon is missing or is not a Texture2D; then nothing is
            // written and the remote URL below is used.
            if (texture != null)
            {
                File.WriteAllBytes(toPath, texture.EncodeToPNG());//把图片转换成PNG格式保存到磁盘路径中对应的文件
            }
        }

        // If no texture was found, the file still does not exist, so the returned path falls back
        // to the remote image.
        if (!File.Exists(toPath))
        {
            toPath = "http://share-image.example/share.jpg";
        }

        return toPath;
    }

    ShareContent CreateShare()
    {
        // Shared content for QQ, QZone and Weibo: title, text, both URLs, image and Auto share
        // type.
        ShareContent content = new ShareContent();
        string path = Copy2SDpath();
        content.SetTitle("火柴人剩者为王");
        content.SetText("这款游戏真是太好玩了~赶紧一起来玩吧");
        content.SetTitleUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetImagePath(path);
        content.SetShareType((int)ContentType.Auto);
        return content;
    }


    public void QQ_Share()
    {
        ShareContent content = CreateShare();
        shareSdk.ShareContent(PlatformType.QQ, content);
    }



    public void Qzone_Share()
    {
        ShareContent content = CreateShare();
        shareSdk.ShareContent(PlatformType.QZone, content);
    }


    public void Wechat_Share()
    {
        // Sets the same fields as CreateShare, only in a different order.
        ShareContent content = new ShareContent();
        string path = Copy2SDpath();
        content.SetImagePath(path);
        content.SetTitle("火柴人剩者为王");
        content.SetText("这款游戏真是太好玩了~赶紧一起来玩吧");
        content.SetTitleUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetShareType((int)ContentType.Auto);
        shareSdk.ShareContent(PlatformType.WeChat, content);
    }

    public void WeChatMoments_Share()
    {
        ShareContent content = new ShareContent();
        string path = Copy2SDpath();
        content.SetImagePath(path);
        content.SetTitle("火柴人剩者为王");
        content.SetText("这款游戏真是太好玩了~赶紧一起来玩吧");
        content.SetTitleUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetShareType((int)ContentType.Auto);
        shareSdk.ShareContent(PlatformType.WeChatMoments, content);
    }

    public void SinaWeibo_Share()
    {
        ShareContent content = CreateShare();
        shareSdk.ShareContent(PlatformType.SinaWeibo, content);
    }

    public void FaceBook_ShareKorea()
    {
        // Facebook content carries the image and URLs but no title or text.
        ShareContent content = new ShareContent();
        string path = Copy2SDpath();
        content.SetImagePath(path);
        content.SetTitleUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetUrl("https://itunes.apple.com/cn/app/idYOUR_APP_ID");
        content.SetShareType((int)ContentType.Auto);
        shareSdk.ShareContent(PlatformType.Facebook, content);
    }


    void ShareResultHandle(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // The result is handled in a coroutine so the reconnect loop can wait between attempts;
        // the request id, platform and result table are not used.
        StartCoroutine(ChonglianShare(state));
       
    }

    IEnumerator ChonglianShare(ResponseState state)
    {
        // Trace: if the socket is already alive, the loop breaks at once with no wait. Otherwise
        // each of at most two rounds asks for a reconnect and waits 1 second, so the final check
        // comes after about 2 seconds at most.
        for (int i = 0; i < 2; i++)
        {
            if (MasterServer.playerwebsocketMgr.getMe().getWS() != null && MasterServer.playerwebsocketMgr.getMe().getWS().IsAlive)
            {
                break;
            }
            logMgr.log("分享重连！");
            MasterServer.playerwebsocketMgr.getMe().updateConnect();
            MasterServer.playerwebsocketMgr.getMe().connentAsync();
            yield return new WaitForSeconds(1f);
        }

        // The share state is only acted on if the socket is alive after the loop; otherwise the
        // network error is shown whatever the state.
        if (MasterServer.playerwebsocketMgr.getMe().getWS() != null && MasterServer.playerwebsocketMgr.getMe().getWS().IsAlive)
        {
            if (state == ResponseState.Success)
            {
                logMgr.log("分享成功！");
                MasterServer.LimitTili.getMe().send(true, false);
            }
            else if (state == ResponseState.Fail)
            {
                logMgr.log("分享失败！");
                ui_messageBox2.getMe().setString("分享失败！");
            }
            else if (state == ResponseState.Cancel)
            {
                logMgr.log("分享取消！");
            }
        }
        else
        {
            ui_messageBox2.getMe().setString("网络断开，无法连接!");
        }

    }
}
