/*
 * Code-behind for an image user control; its static Instance is a separate object from any control
 * created in XAML.
 */
using System.Windows.Controls;

namespace PictureProcess.Views.Controls
{
    /// <summary>
    /// ImageControl.xaml 的交互逻辑
    /// </summary>
    public partial class ImageControl : UserControl
    {
        public static ImageControl Instance { get; set; } = new ImageControl();
        public ImageControl()
        {
            InitializeComponent();
        }
    }
}
