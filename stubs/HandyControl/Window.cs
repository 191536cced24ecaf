// Stand-in for HandyControl's Window (a WPF control library that no registry here serves): a plain
// System.Windows.Window under HandyControl's XAML namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]

namespace HandyControl.Controls
{
    public class Window : System.Windows.Window
    {
    }
}
