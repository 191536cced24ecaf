using SyreVex.Support;
using System;

namespace SyreVex.Support.Example
{
    /// <summary>
    /// Opens a tracking session with the ad service, then asks it for interstitial ads.
    /// Usage: SyreVex.Support.Example.exe APP_ID APP_KEY USER_AGENT
    /// </summary>
    internal static class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Init: " + SyreVexSupportService.Init(args[0], args[1], args[2]));
            var pages = SyreVexSupportService.GetInterstitialAd(1024, 768);
            if (pages == null)
            {
                Console.WriteLine("GetInterstitialAd returned null");
                return;
            }
            foreach (var page in pages)
            {
                Console.WriteLine(page);
            }
        }
    }
}
