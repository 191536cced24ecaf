/*
 * Shows an ad page in a browser inside a user control. Setting the DataContext to a non-blank
 * address string hides the browser and navigates to that address, and a loading grid covers the
 * wait. The close button raises CloseButtonClickedEventHandler and then blanks the browser.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace SyreVex.Support.Views
{
    /// <summary>
    /// Interaction logic for InterstitialAdControl.xaml
    /// </summary>
    public partial class InterstitialAdControl : UserControl
    {
        public delegate void CloseButtonClickedEvent();
        public event CloseButtonClickedEvent CloseButtonClickedEventHandler;

        public InterstitialAdControl()
        {
            InitializeComponent();

            browser.Navigating += Browser_Navigating;
            browser.Navigated += Browser_Navigated;
            this.DataContextChanged += InterstitialAdControl_DataContextChanged;

        }

        private void Browser_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            loadGrid.Visibility = Visibility.Visible;
        }

        private void Browser_Navigated(object sender, NavigationEventArgs e)
        {
            // The browser comes back into view here, after the DataContext change hid it.
            browser.Visibility = Visibility.Visible;
            loadGrid.Visibility = Visibility.Collapsed;
        }

        private void InterstitialAdControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A context that is not a string, or is blank or null, is ignored and the current page
            // stays.
            if (!string.IsNullOrWhiteSpace(e.NewValue as string))
            {
                browser.Visibility = Visibility.Collapsed;
                this.browser?.Navigate(e.NewValue.ToString());
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.CloseButtonClickedEventHandler?.Invoke();
            // This navigation runs after the handlers and also shows the loading grid until
            // about:blank has loaded.
            this.browser.Navigate("about:blank");
        }

    }
}
