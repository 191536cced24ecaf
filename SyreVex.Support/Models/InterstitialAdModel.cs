/*
 * Holds one campaign from the ad API's JSON answer, namely its page address.
 */
using Newtonsoft.Json;

namespace SyreVex.Support.Models
{
    internal class InterstitialAdModel
    {
        [JsonProperty("adweburl")]
        public string Adweburl { get; set; }
    }
}
