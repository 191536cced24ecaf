// Stand-in for the Windows API Windows.System.UserProfile.AdvertisingManager, which net48 under
// Mono lacks. It answers as Windows does when the advertising id is turned off.
namespace Windows.System.UserProfile
{
    internal static class AdvertisingManager
    {
        public static string AdvertisingId => string.Empty;
    }
}
