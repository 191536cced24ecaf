/*
 * Talks to an ad network's REST API through static state shared by both calls. Init registers the
 * app and sends the advertising id, the app id and key, the encoded user agent, the region and the
 * stored user id. On success it keeps the returned user id in memory and in the saved settings.
 * GetInterstitialAd then reuses the same state to ask for interstitial campaigns of the caller's
 * size and returns their page addresses. Each request waits up to three seconds.
 */
using SyreVex.Support.Helpers;
using SyreVex.Support.Models;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Web;
using Windows.System.UserProfile;

namespace SyreVex.Support
{
    public class SyreVexSupportService
    {
        private static string _advertisingId = AdvertisingManager.AdvertisingId;
        private static string _appId = string.Empty;
        private static string _appKey = string.Empty;
        /// <summary>
        /// Starts from the id saved by an earlier successful Init, and while it is blank
        /// GetInterstitialAd returns null.
        /// </summary>
        private static string _userId = Properties.Settings.Default.DefaultUserId;
        private static string _userAgent = string.Empty;

        private SyreVexSupportService()
        {

        }

        public static bool Init(string appId, string appKey, string userAgent)
        {
            _appId = appId;
            _appKey = appKey;
            // UrlEncode writes spaces as '+', so the replace makes them %20, and "My App" becomes
            // "My%20App".
            _userAgent = HttpUtility.UrlEncode(userAgent).Replace("+", "%20");

            string url = Properties.Settings.Default.ApiUrl + "/network/tracking/add?advuid={0}&aid={1}&akey={2}&usragent={3}&country={4}&usrid={5}&oapiver=3";
            RestClient client = new RestClient();
            RestRequest request = new RestRequest(String.Format(url, _advertisingId, appId, appKey, _userAgent, RegionInfo.CurrentRegion.Name, _userId));
            // The timeout is in milliseconds, so the blocking Execute gives up after three
            // seconds.
            request.Timeout = 3000;
            IRestResponse<SessionTrackModel> response = client.Execute<SessionTrackModel>(request);

            if (response.IsSuccessful && response.StatusCode == HttpStatusCode.OK)
            {
                // A success answer without a user id still returns false and leaves the settings
                // unchanged.
                if (!string.IsNullOrWhiteSpace(response?.Data?.Usrid))
                {
                    _userId = response.Data.Usrid;
                    // The settings keep the encoded form of the user agent, not the caller's
                    // original text.
                    Properties.Settings.Default.DefaultUserAgent = _userAgent;
                    Properties.Settings.Default.DefaultUserId = _userId;
                    Properties.Settings.Default.Save();
                    return true;
                }
            }
            return false;
        }

        public static string[] GetInterstitialAd(int width = 1024, int height = 768, int gdpr = -1)
        {
            if (string.IsNullOrWhiteSpace(_userId))
            {
                return null;
            }
            // For example, "en-US" gives lang "en" and country "US", and "sr-Latn-RS" country "RS". The
            // country is the first later part of two letters or three digits, or empty when the tag has none.
            string[] cultureParts = System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag.Split('-');
            string country = cultureParts.Skip(1).FirstOrDefault(part => part.Length == 2 || part.Length == 3 && part.All(char.IsDigit)) ?? "";

            string url = Properties.Settings.Default.ApiUrl + "/network/rest/v3/campaigns/openapi?format=json&aid={0}&akey={1}&ctypeid=3&advuid={2}&lang={3}&country={4}&conn={5}&usragent={6}&adsize={7}&usrid={8}&consent={9}&dmodel={10}&mop={11}&strictsize=1";
            RestClient client = new RestClient();
            // Width and height become adsize, for example "1024x768", and gdpr is sent as consent
            // unchanged, so -1 by default. dmodel and mop are sent empty.
            RestRequest request = new RestRequest(String.Format(url, _appId, _appKey, _advertisingId, cultureParts[0], country, 
                                           NetworkTypeHelper.GetNetworkType(), _userAgent, $"{width}x{height}", _userId, gdpr, "", ""));
            request.Timeout = 3000;
            IRestResponse<IEnumerable<InterstitialAdModel>> response = client.Execute<IEnumerable<InterstitialAdModel>>(request);

            if (response.IsSuccessful && response.StatusCode == HttpStatusCode.OK)
            {
                // One page address per returned campaign, in the server's order; null when the answer
                // holds no list.
                return response.Data?.Select(item => item.Adweburl).ToArray();
            }

            return null;
        }
    }
}
