// Stand-in for the ad service that SyreVex.Support calls (an ad service is not rebuilt here): an
// HttpListener on 127.0.0.1 that answers the tracking and campaign requests from what they carry,
// and serves the campaign pages itself. Usage: mono AdServer.exe [port], 5080 by default.
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace AdServer
{
    public static class Program
    {
        static readonly string[] Campaigns = { "spring", "summer" };
        static readonly HashSet<string> IssuedUserIds = new HashSet<string>();
        static long _trackingCalls;

        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            Start(port);
            Console.WriteLine($"Ad service stand-in listening on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening and answers each request on a background thread.
        /// </summary>
        public static HttpListener Start(int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (HttpListenerException) { return; }
                    catch (ObjectDisposedException) { return; }
                    Answer(context);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            var path = context.Request.Url.AbsolutePath;
            bool hasApp = !string.IsNullOrWhiteSpace(query["aid"]) && !string.IsNullOrWhiteSpace(query["akey"]);
            if (path == "/network/tracking/add")
            {
                if (!hasApp)
                {
                    Reply(context, 200, "application/json", JsonConvert.SerializeObject(new { respcode = 1, respmsg = "aid and akey are required" }));
                    return;
                }
                string usrid;
                lock (IssuedUserIds)
                {
                    usrid = IssuedUserIds.Contains(query["usrid"] ?? "") ? query["usrid"] : Guid.NewGuid().ToString("N");
                    IssuedUserIds.Add(usrid);
                }
                var track = new { clkid = Interlocked.Increment(ref _trackingCalls), dlid = 0, respcode = 0, respmsg = "OK", usrid };
                Reply(context, 200, "application/json", JsonConvert.SerializeObject(track));
            }
            else if (path == "/network/rest/v3/campaigns/openapi")
            {
                bool known;
                lock (IssuedUserIds) { known = IssuedUserIds.Contains(query["usrid"] ?? ""); }
                if (!hasApp || !known)
                {
                    Reply(context, 403, "application/json", JsonConvert.SerializeObject(new { respcode = 2, respmsg = "unknown user or app" }));
                    return;
                }
                var origin = context.Request.Url.GetLeftPart(UriPartial.Authority);
                var campaigns = Campaigns.Select(name => new { name, adweburl = $"{origin}/ad/{name}?adsize={Uri.EscapeDataString(query["adsize"] ?? "")}" });
                Reply(context, 200, "application/json", JsonConvert.SerializeObject(campaigns));
            }
            else if (path.StartsWith("/ad/") && Campaigns.Contains(path.Substring(4)))
            {
                var page = $"<html><body><h1>Campaign {path.Substring(4)}</h1><p>Size {WebUtility.HtmlEncode(query["adsize"])}</p></body></html>";
                Reply(context, 200, "text/html", page);
            }
            else
            {
                Reply(context, 404, "text/plain", "not found");
            }
        }

        static void Reply(HttpListenerContext context, int status, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
