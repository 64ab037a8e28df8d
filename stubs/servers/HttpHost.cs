// Stand-in for the game's HTTP config host: the files under the settings' httpUrl (the IPv4 test file, the server list
// that serverlistconfig names; served from the www folder beside the program) and the login URL's relay list
// (msgType=proxyudp: the relay of the settings).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed class HttpHost : IDisposable
    {
        readonly HttpListener m_listener = new HttpListener();
        readonly TextWriter m_log;
        readonly string m_wwwDir;
        readonly string m_filePath;   // path part of httpUrl, e.g. /shengzheweiwang/
        readonly string m_apiPath;    // path part of loginServerUrl, e.g. /shengzheweiwang/api
        readonly string m_relayIp;
        readonly int m_relayPort;
        readonly Thread m_thread;

        public HttpHost(string httpUrl, string loginServerUrl, string wwwDir, string relayIp, int relayPort, TextWriter log)
        {
            m_log = log;
            m_wwwDir = wwwDir;
            m_relayIp = relayIp;
            m_relayPort = relayPort;
            Uri files = new Uri(httpUrl);
            Uri api = new Uri(loginServerUrl);
            m_filePath = files.AbsolutePath.EndsWith("/") ? files.AbsolutePath : files.AbsolutePath + "/";
            m_apiPath = api.AbsolutePath;
            HashSet<string> prefixes = new HashSet<string> { Prefix(files), Prefix(api) };
            foreach (string p in prefixes)
            {
                m_listener.Prefixes.Add(p);
                m_log.WriteLine("[http] on " + p);
            }
            m_listener.Start();
            m_thread = new Thread(Loop) { IsBackground = true, Name = "http" };
            m_thread.Start();
        }

        static string Prefix(Uri u) => u.Scheme + "://" + u.Host + ":" + u.Port + "/";

        void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Answer(ctx);
                }
                catch (Exception e)
                {
                    m_log.WriteLine("[http] " + e.Message);
                }
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            int status = 200;
            string body;
            if (path == m_apiPath)
            {
                string msgType = ctx.Request.QueryString["msgType"];
                if (msgType == "proxyudp")
                {
                    // one relay: the one this program runs
                    JObject relay = new JObject { ["ip"] = m_relayIp, ["port"] = m_relayPort, ["isipv6"] = false };
                    body = new JObject { ["zhongzuan1"] = relay }.ToString(Newtonsoft.Json.Formatting.None);
                }
                else
                {
                    body = new JObject { ["errormsg"] = "unknown msgType: " + msgType }.ToString(Newtonsoft.Json.Formatting.None);
                }
            }
            else if (path.StartsWith(m_filePath) && IsPlainName(path.Substring(m_filePath.Length))
                && File.Exists(Path.Combine(m_wwwDir, path.Substring(m_filePath.Length))))
            {
                body = File.ReadAllText(Path.Combine(m_wwwDir, path.Substring(m_filePath.Length)));
            }
            else
            {
                status = 404;
                body = "not found";
            }
            m_log.WriteLine("[http] GET " + ctx.Request.Url.PathAndQuery + " -> " + status);
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = status == 200 ? "application/json; charset=utf-8" : "text/plain";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        static bool IsPlainName(string name) =>
            name.Length > 0 && name.IndexOfAny(new[] { '/', '\\' }) < 0 && name != "." && name != "..";

        public void Dispose()
        {
            try
            {
                m_listener.Stop();
                m_listener.Close();
            }
            catch (Exception) { }
            m_thread.Join(2000);
        }
    }
}
