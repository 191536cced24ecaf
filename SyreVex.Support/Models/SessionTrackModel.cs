/*
 * Maps the JSON answer of the tracking call, of which Init reads only the user id.
 */
using Newtonsoft.Json;

namespace SyreVex.Support.Models
{
    internal class SessionTrackModel
    {
        [JsonProperty("clkid")]
        public long Clkid { get; set; }

        [JsonProperty("dlid")]
        public long Dlid { get; set; }

        [JsonProperty("respcode")]
        public long Respcode { get; set; }

        [JsonProperty("respmsg")]
        public string Respmsg { get; set; }

        /// <summary>
        /// If this is blank, Init returns false and keeps its earlier user id.
        /// </summary>
        [JsonProperty("usrid")]
        public string Usrid { get; set; }
    }
}
