using System.Configuration;

namespace PictureProcess.Properties
{
    /// <summary>
    /// The program's user settings. FirstInstallTime stays empty until the first start writes it.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FirstInstallTime
        {
            get { return (string)this["FirstInstallTime"]; }
            set { this["FirstInstallTime"] = value; }
        }
    }
}
