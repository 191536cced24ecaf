using System.Configuration;

namespace SyreVex.Support.Properties
{
    /// <summary>
    /// The library's settings. ApiUrl is the ad service's address, which a host program may set in
    /// its App.config; the user id and user agent that Init gets are saved per user.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("https://adapi.example")]
        public string ApiUrl
        {
            get { return (string)this["ApiUrl"]; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultUserId
        {
            get { return (string)this["DefaultUserId"]; }
            set { this["DefaultUserId"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultUserAgent
        {
            get { return (string)this["DefaultUserAgent"]; }
            set { this["DefaultUserAgent"] = value; }
        }
    }
}
