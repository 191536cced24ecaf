/*
 * Overlay that shows an interstitial ad and closes itself after a countdown. It initializes
 * SyreVexSupportService with the embedded browser's user agent. The same Navigated callback starts
 * a five-second countdown on its own thread. The control is collapsed when the countdown ends,
 * when the ad's close button is clicked, or on any mouse press if Init failed. If Init succeeds,
 * the first ad returned is bound to adControl.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PictureProcess.Views.Controls
{
    /// <summary>
    /// InterstitialControl.xaml 的交互逻辑
    /// </summary>
    public partial class InterstitialControl : UserControl, INotifyPropertyChanged
    {
        public InterstitialControl()
        {
            InitializeComponent();
            DataContext = this;

            // The hidden WinForms WebBrowser exists only to read the embedded browser's user
            // agent, which SyreVexSupportService.Init takes. Loading about:blank gives it a
            // document, so Navigated fires.
            var wb = new System.Windows.Forms.WebBrowser();
            wb.Navigated += (sender, e) =>
            {
                object host = wb.Document.Window.DomWindow;
                var navigator = host.GetType().InvokeMember("navigator", System.Reflection.BindingFlags.GetProperty, null, host, new object[] { });
                var userAgent = navigator.GetType().InvokeMember("userAgent", System.Reflection.BindingFlags.GetProperty, null, navigator, new object[] { });

                // The countdown starts before Init is called, so the overlay closes after
                // DueSeconds whether or not Init succeeds.
                AutoClose();
                IsInitSuccessed = SyreVex.Support.SyreVexSupportService.Init("YOUR_SYREVEX_APP_ID", "YOUR_SYREVEX_APP_KEY", userAgent.ToString());
            };

            wb.Navigate("about:blank");
        }
        bool _isInitSuccessed = true;
        public bool IsInitSuccessed
        {
            get { return this._isInitSuccessed; }
            set
            {
                // True begins fetching the ad without awaiting it; false collapses the whole
                // overlay at once.
                if (value) { LoadAdAsync(); }
                else
                    Close();
                this.OnPropertyChanged(ref this._isInitSuccessed, value);
            }
        }

        async Task LoadAdAsync()
        {
            // adControl is made visible before the fetch, so it is shown even when no ad data
            // comes back.
            adControl.Visibility = System.Windows.Visibility.Visible;
            await Task.Run(() =>
            {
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
        /// <summary>
        /// Countdown length, read once when AutoClose starts and then overwritten on each tick with
        /// the whole seconds remaining.
        /// </summary>
        int _dueSeconds = 5;
        public int DueSeconds
        {
            get
            {
                return _dueSeconds;
            }
            set
            {
                this.OnPropertyChanged(ref this._dueSeconds, value);
            }
        }
        private void adControl_CloseButtonClickedEventHandler()
        {
            Close();
        }

        void AutoClose()
        {
            // A new foreground thread (IsBackground defaults to false) polls every 100 ms until
            // the time is up.
            new System.Threading.Thread(() =>
            {
                // The deadline is fixed from the starting value, so 5 gives now plus five seconds.
                DateTime due = DateTime.Now.AddSeconds(DueSeconds);
                do
                {
                    System.Threading.Thread.Sleep(100);
                    // Rounds up: 4.95 s left shows 5, and 0.9 s shows 1, so the loop ends at the
                    // deadline.
                    DueSeconds = (int)Math.Ceiling((due - DateTime.Now).TotalSeconds);
                }
                while (DueSeconds > 0);
                // Close uses the dispatcher, so collapsing the control from this worker thread is
                // allowed.
                Close();
            }).Start();
        }
        /// <summary>
        /// Collapses the whole control, not only adControl, which hides the overlay entirely.
        /// </summary>
        void Close()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                this.Visibility = Visibility.Collapsed;
            });
        }
        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // When Init failed, any mouse press dismisses the overlay at once instead of waiting
            // for the countdown.
            if (!IsInitSuccessed) { Close(); }
            base.OnPreviewMouseDown(e);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// DueSeconds is set from the countdown thread, so this event is raised on that thread
        /// rather than on the UI thread.
        /// </summary>
        private void OnPropertyChanged<T>(ref T source, T value, [CallerMemberName]string propertyName = null)
        {
            source = value;
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
