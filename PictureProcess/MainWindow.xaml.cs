/*
 * Main window code-behind. Before the XAML is loaded, it picks the resource culture from the
 * system culture. It also handles dragging the window with the left mouse button, minimize, and
 * maximize/restore. Closing asks for confirmation when the menu view model reports IsSave. Another
 * button opens the Microsoft Store review page.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PictureProcess
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            //初始化语言
            {
                // Cultures the resources are provided for; the system language is matched against
                // this list.
                var regions = new string[]
                {
                    "en-US",
                    "zh-CN",
                    "es-ES",
                    "fr-FR",
                    "ja-JP",
                    "ko-KR",
                    "pt-PT",
                    "ru-RU",
                    "vi-VN",
                    "th-TH",
                    "de-DE"
                };
                // Only the language part is kept, so "pt-BR" becomes "pt", and the lookup below
                // matches it by substring to "pt-PT".
                var languageRegion = System.Threading.Thread.CurrentThread.CurrentCulture.Name.Split('-')[0];
                var containsRegion = regions.FirstOrDefault(item => item.Contains(languageRegion.Split('-')[0]));

                // When no entry matches, Resources.Culture is left unchanged and the default
                // resources are used.
                if (containsRegion != null)
                {
                    try
                    {
                        // This must happen before InitializeComponent so that resource lookups
                        // made while the XAML loads use this culture.
                        Properties.Resources.Culture = new CultureInfo(containsRegion);
                    }
                    catch (Exception ex)
                    {
                        Properties.Resources.Culture = new CultureInfo("en-US");
                    }
                }
            }
            InitializeComponent();
        }

        private void Border_MouseMove(object sender, MouseEventArgs e)
        {
            if (!e.Handled)
            {
                // The window is dragged only while the left button is held; marking the event
                // handled stops a second DragMove for the same event.
                if (Equals(MouseButtonState.Pressed, e.LeftButton))
                {
                    DragMove();
                    e.Handled = true;
                }
            }
            base.OnMouseMove(e);
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult isok = MessageBoxResult.None;
            // When IsSave is true, the user must confirm with OK; Cancel keeps the window open.
            // Otherwise isok stays None and the app exits at once.
            if (GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ViewModels.Controls.MenuControlViewModel>().IsSave)
            {
                isok = System.Windows.MessageBox.Show("是否不保存已修改的图片！", "", MessageBoxButton.OKCancel);
            }
            if (isok == MessageBoxResult.OK || isok == MessageBoxResult.None)
            {
                // Environment.Exit ends the whole process immediately, including any other threads
                // still running.
                Environment.Exit(0);
            }
        }

        private void ChangeButton_Click(object sender, RoutedEventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
            else
            {
                WindowState = WindowState.Maximized;
            }
        }

        private void MinButton_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("ms-windows-store://review/?productId=YOUR_PRODUCT_ID");
        }
    }
}
