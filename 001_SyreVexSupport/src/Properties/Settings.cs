using System.Configuration;

namespace SyreVex.Support.Properties
{
    /// <summary>
    /// The library's settings: the user id and user agent that Init gets are saved per user.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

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
