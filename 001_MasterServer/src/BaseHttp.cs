/*
 * Sends asynchronous GET requests to the login server and hands each reply or failure to
 * LoginServerMgr.httpMsgHandle, tagged with the instance's _type. The send method builds the query
 * with addWorld, and AsyncGetWithWebRequest appends the login id and starts the request.
 * ReadCallback then runs on completion to read the body. Subclasses override send and the JSON
 * hooks, while the WebClient helpers only print results to the console.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using System.IO;
using Newtonsoft.Json;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Net.NetworkInformation;

public class BaseHttp
{
    /// <summary>
    /// Tag sent to httpMsgHandle with every reply so the login manager can tell which request
    /// answered.
    /// </summary>
    public string _type = "BaseHttp";

    //执行回调读取结果StreamReader并处理的函数
    private void ReadCallback(IAsyncResult asynchronousResult)
    {
        //从客户端成员获取请求对象
        HttpWebRequest webRequest = (HttpWebRequest)asynchronousResult.AsyncState;
        HttpWebResponse responseRead = null;

        // EndGetResponse throws on network or HTTP failure; the handler reports "error" with false
        // and returns before any stream is read.
        try
        {
            //获取响应结果对象
            responseRead = (HttpWebResponse)webRequest.EndGetResponse(asynchronousResult);
        }
        catch (Exception e) {
            logMgr.log("Socket.Close exception: " + e.ToString());

            LoginServerMgr.getMe().httpMsgHandle(_type, "error", false);
            return;
        }
        // Disposing the reader closes the response stream once the whole body has been read into
        // one string.
        using (StreamReader readerRead = new StreamReader(responseRead.GetResponseStream()))
        {
            string res = readerRead.ReadToEnd();
            LoginServerMgr.getMe().httpMsgHandle(_type, res, true);
        }
    }

    /// <summary>
    /// Http异步GET请求HttpWebRequest方法。url是请求的地址。
    /// </summary>
    /// <param name="url">请求的URL地址</param>
    /// <returns></returns>
    public static void AsyncGetWithWebRequest(string url,BaseHttp _ipDetails)
    {
        // Adds loginid as an extra query parameter; the Ex variant sends the url unchanged.
        url = addWorld(url, "loginid", LoginServerMgr.getMe().m_loginid);

        HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(url));
        // The request is passed as state so ReadCallback can end it, and the callback is bound to
        // _ipDetails so its _type tags the reply.
        webRequest.BeginGetResponse(new AsyncCallback(_ipDetails.ReadCallback), webRequest);
    }

    public static void AsyncGetWithWebRequestEx(string url, BaseHttp _ipDetails)
    {
        HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(url));
        webRequest.BeginGetResponse(new AsyncCallback(_ipDetails.ReadCallback), webRequest);
    }

    



    /// <summary>
    /// WebClient异步GET请求DownloadStringAsync方法
    /// </summary>
    /// <param name="url">请求的URL地址</param>
    public static void AsyncGetWithWebClient(string url)
    {
        WebClient webClient = new WebClient();
        webClient.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
        webClient.DownloadStringAsync(new Uri(url));

    }

    /// <summary>
    /// 异步GET请求结束后执行的方法
    /// </summary>
    static void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
    {
        Console.WriteLine(e.Error != null ? "WebClient异步GET发生错误！" : e.Result);
    }

    /// <summary>
    /// WebClient异步GET方法2:OpenReadAsync
    /// </summary>
    /// <param name="url">请求的URL地址</param>
    public static void TestGetWebResponseAsync(string url)
    {
        WebClient webClient = new WebClient();
        webClient.OpenReadCompleted += new OpenReadCompletedEventHandler(webClient_OpenReadCompleted);
        webClient.OpenReadAsync(new Uri(url));
    }

    static void webClient_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
    {
        // e.Result may only be read when Error is null.
        if (e.Error == null)
        {
            using (StreamReader myStreamReader = new StreamReader(e.Result))//获取响应流
            {
                string res = myStreamReader.ReadToEnd(); //输出响应结果串
                Console.WriteLine(res);
            }

        }
        else
        {
            Console.WriteLine("执行WebClient的OpenReadAsync出错：" + e.Error);
        }

    }


    public static string addWorld(string url, string key, string val)
    {
        string _s = "&" + key + "=" + val;
        url += _s;
        return url;
    }

    public virtual void send(string ip, string data = "", string data1 = "")
    {
        string url = CommonConstants.getLoginServerUrl();
        url = addWorld(url, "ip", ip);
        url = addWorld(url, "msgType", "ipToAdr");
        AsyncGetWithWebRequest(url, this);
    }

    public virtual void ExecuteJosnError(string jsonText)
    {
    }

   
    public virtual void ExecuteJosnOk(string jsonText)
    { 
        // JObject.Parse throws on text that is not a JSON object.
        JObject jsonRes = JObject.Parse(jsonText);
    }

}
