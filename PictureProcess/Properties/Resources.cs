using System.Globalization;
using System.Resources;

namespace PictureProcess.Properties
{
    /// <summary>
    /// The program's localized resources (Resources.resx). Culture chooses the language of every
    /// lookup; null leaves it to the thread's UI culture.
    /// </summary>
    internal static class Resources
    {
        public static ResourceManager ResourceManager { get; } = new ResourceManager("PictureProcess.Properties.Resources", typeof(Resources).Assembly);

        public static CultureInfo Culture { get; set; }
    }
}
