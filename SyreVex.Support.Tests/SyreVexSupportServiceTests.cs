using SyreVex.Support.Properties;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace SyreVex.Support.Tests
{
    /// <summary>
    /// Runs the real SyreVexSupportService against the ad service stand-in on this machine. The
    /// service reads its statics once per process, so the saved user id is cleared before any test.
    /// </summary>
    public class SyreVexSupportServiceTests
    {
        static readonly int Port = FreePort();
        static readonly HttpListener Server = AdServer.Program.Start(Port);
        static readonly string Origin = $"http://127.0.0.1:{Port}";

        static SyreVexSupportServiceTests()
        {
            Settings.Default.DefaultUserId = "";
            Settings.Default.Save();
        }

        public SyreVexSupportServiceTests()
        {
            Settings.Default["ApiUrl"] = Origin;
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void GetInterstitialAd_IsNullUntilInit_ThenReturnsThePagesInTheServersOrderForTheSize()
        {
            // GetInterstitialAd splits the culture's tag into language and country.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            // With no user id it answers null without asking the service: nothing connects here.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            Settings.Default["ApiUrl"] = $"http://127.0.0.1:{((IPEndPoint)silent.LocalEndpoint).Port}";
            Assert.Null(SyreVexSupportService.GetInterstitialAd(1024, 768));
            Assert.False(silent.Pending());
            silent.Stop();

            Settings.Default["ApiUrl"] = Origin;
            Assert.True(SyreVexSupportService.Init("app", "key", "Mozilla/5.0 (Test)"));

            Assert.Equal(new[] { $"{Origin}/ad/spring?adsize=800x600", $"{Origin}/ad/summer?adsize=800x600" },
                         SyreVexSupportService.GetInterstitialAd(800, 600));
            Assert.False(string.IsNullOrEmpty(Settings.Default.DefaultUserId));

            // A service that answers OK with no list: GetInterstitialAd gives null. The country sent
            // is the tag's region, also after a script part, and empty for a tag without one.
            var countries = new List<string>();
            int barePort = FreePort();
            var bare = new HttpListener();
            bare.Prefixes.Add($"http://127.0.0.1:{barePort}/");
            bare.Start();
            new Thread(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    var context = bare.GetContext();
                    countries.Add(context.Request.QueryString["country"]);
                    var body = Encoding.UTF8.GetBytes(i == 0 ? "" : "null");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            Settings.Default["ApiUrl"] = $"http://127.0.0.1:{barePort}";
            foreach (var culture in new[] { "en-US", "sr-Latn-RS", "en" })
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                Assert.Null(SyreVexSupportService.GetInterstitialAd(800, 600));
            }
            Assert.Equal(new[] { "US", "RS", "" }, countries);
        }

        [Fact]
        public void Init_IsFalse_WhenTheAnswerHasNoUserId_OrTheServiceCannotBeReached()
        {
            Assert.False(SyreVexSupportService.Init("app", "", "Mozilla/5.0 (Test)"));

            Settings.Default["ApiUrl"] = $"http://127.0.0.1:{FreePort()}";
            Assert.False(SyreVexSupportService.Init("app", "key", "Mozilla/5.0 (Test)"));
        }
    }
}
