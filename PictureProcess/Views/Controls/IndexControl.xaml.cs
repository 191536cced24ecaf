/*
 * Ad panel code-behind. A hidden WebBrowser loads a page, and its user agent is read and passed to
 * SyreVexSupportService.Init. The result is stored in IsInitSuccessed, and the setter acts on it.
 * True starts loading an interstitial ad into adControl in the background. False collapses
 * adControl.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace PictureProcess.Views.Controls
{
    /// <summary>
    /// IndexControl.xaml 的交互逻辑
    /// </summary>
    public partial class IndexControl : UserControl, INotifyPropertyChanged
    {
        public IndexControl()
        {
            InitializeComponent();
            DataContext = this;
            // The user agent is read by reflection on the document window's navigator object once
            // about:blank has finished loading.
            var wb = new System.Windows.Forms.WebBrowser();
            wb.Navigated += (sender, e) =>
            {
                object host = wb.Document.Window.DomWindow;
                var navigator = host.GetType().InvokeMember("navigator", System.Reflection.BindingFlags.GetProperty, null, host, new object[] { });
                var userAgent = navigator.GetType().InvokeMember("userAgent", System.Reflection.BindingFlags.GetProperty, null, navigator, new object[] { });

                // The result goes through the setter, so true starts LoadAdAsync and false hides
                // adControl.
                IsInitSuccessed = SyreVex.Support.SyreVexSupportService.Init("YOUR_SYREVEX_APP_ID", "YOUR_SYREVEX_APP_KEY", userAgent.ToString());
            };

            wb.Navigate("about:blank");
        }
        /// <summary>
        /// Starts as true, but the setter does not run for this initial value, so nothing loads
        /// until Init reports back.
        /// </summary>
        bool _isInitSuccessed = true;
        public bool IsInitSuccessed
        {
            get { return this._isInitSuccessed; }
            set
            {
                // LoadAdAsync is not awaited: the setter returns, and PropertyChanged is raised,
                // before any ad data has arrived.
                if (value) { LoadAdAsync(); }
                else
                    Close();
                this.OnPropertyChanged(ref this._isInitSuccessed, value);
            }
        }

        private void adControl_CloseButtonClickedEventHandler()
        {
            Close();
        }

        void Close()
        {
            // Goes through the dispatcher, so this can be called from the background thread in
            // LoadAdAsync or from the Navigated handler.
            Application.Current.Dispatcher.Invoke(() =>
            {
                adControl.Visibility = Visibility.Collapsed;
            });
        }

        async Task LoadAdAsync()
        {
            await Task.Run(() =>
            {
                // Runs on a thread-pool thread and requests one 1024 by 768 ad. Only the first
                // element is used; null or empty data leaves DataContext unchanged.
                var data = SyreVex.Support.SyreVexSupportService.GetInterstitialAd(1024, 768);
                if (data != null)
                {
                    if (data?.Length > 0)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            adControl.DataContext = data[0];
                        });
                    }
                }
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Assigns the backing field and raises PropertyChanged with the calling property's name,
        /// supplied by CallerMemberName.
        /// </summary>
        private void OnPropertyChanged<T>(ref T source, T value, [CallerMemberName]string propertyName = null)
        {
            source = value;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
