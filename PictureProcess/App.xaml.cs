/*
 * Starts the WPF application. The constructor registers the menu view model in the MvvmLight
 * SimpleIoc container, then sets up analytics. Setup records two timestamps: the first-run time,
 * kept in user settings, and the last write time of the install folder. It initializes Google
 * Analytics and reports the launch to the NetPow service. It then attaches three
 * unhandled-exception handlers, each of which forwards what it catches to both services.
 * GoogleAnalysis Init runs before the handlers are attached, and Start runs after them.
 */
using System;
using System.Text;
using System.Windows;
namespace PictureProcess
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Last write time of the application's base directory, in Unix milliseconds, sent as
        /// lastUpdateTime when the launch is reported.
        /// </summary>
        private long _updateTime;
        /// <summary>
        /// Unix milliseconds of the first recorded run, read from user settings; it stays 0 until
        /// AddExceptionAnalysis has run.
        /// </summary>
        public static long FirstInstallTime = 0;
        public static readonly Version PackageVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        public static readonly GoogleAnalysis.Shared.DataServicesPlatform PackageChannel = GoogleAnalysis.Shared.DataServicesPlatform.MicrosoftStore;
        public static readonly NetPowAnalysisUnite.DataServicesPlatform NetPowPackageChannel = NetPowAnalysisUnite.DataServicesPlatform.MicrosoftStore;
        public App()
        {
            // Registered before any window is built, so MainWindow's GetInstance call resolves
            // this same default instance.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.Register<ViewModels.Controls.MenuControlViewModel>();
            AddExceptionAnalysis();
        }
        private void AddExceptionAnalysis()
        {
            var directoryInfo = new System.IO.DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // LastWriteTime is local time; wrapping it in a DateTimeOffset applies the local
            // offset, so the result is UTC-based milliseconds.
            this._updateTime = new DateTimeOffset(directoryInfo.LastWriteTime).ToUnixTimeMilliseconds();

            var settings = PictureProcess.Properties.Settings.Default;
            // On first launch the setting is empty, so the current local time is stored as text
            // and saved; later launches keep that first value.
            if (string.IsNullOrEmpty(settings["FirstInstallTime"]?.ToString()))
            {
                settings["FirstInstallTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                settings.Save();
            }

            // The stored text is parsed back with Convert.ToDateTime, using the current culture,
            // and turned into Unix milliseconds.
            App.FirstInstallTime = new DateTimeOffset(Convert.ToDateTime(settings["FirstInstallTime"])).ToUnixTimeMilliseconds();

            //进行GA分析
            GoogleAnalysis.Shared.AnalysisServices.Init(
                propertyId: "UA-XXXXXXXXX-X",
                appName: "PS修图软件",
                appVersion: App.PackageVersion.ToString(3),
                platform: App.PackageChannel);
            //进行NP分析
            NetPowAnalysisUnite.NetPowAnalysisManager.ReportAppLaunch(
               programId: "YOUR_PROGRAM_ID",
               version: App.PackageVersion.ToString(3),
               channel: App.NetPowPackageChannel,
               firstInstallTime: App.FirstInstallTime,
               lastUpdateTime: _updateTime,
               name: "PictureProcess");

            //注册异常处理事件。
            this.DispatcherUnhandledException += App_DispatcherUnhandledException;
            // Fires when a faulted task's exception was never observed, at the time the task is
            // finalized.
            System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            GoogleAnalysis.Shared.AnalysisServices.Start();
        }

        /// <summary>
        /// e.Handled is left false, so WPF still treats the exception as unhandled after it has
        /// been reported.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            //Log Exception via Google Analytic
            GoogleAnalysis.Shared.AnalysisServices.SendExceptionTrack(e.Exception.ToString());
            NetPowAnalysisUnite.NetPowAnalysisManager.ReportException(e.Exception);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
        {
            try
            {
                // Marking the exception observed keeps the runtime from escalating it under the
                // unobserved-task policy.
                e.SetObserved();

                GoogleAnalysis.Shared.AnalysisServices.SendExceptionTrack(e.Exception.ToString());
                NetPowAnalysisUnite.NetPowAnalysisManager.ReportException(e.Exception);
            }
            catch (Exception ex) { }
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                var strBuilder = new StringBuilder();
                // IsTerminating is true when the runtime will end the process after this handler,
                // so the message gets a fatal-error prefix.
                if (e.IsTerminating)
                {
                    strBuilder.Append("程序发生致命错误，将终止，请联系运营商！\n");
                }
                strBuilder.Append("捕获未处理异常：");
                // ExceptionObject can be any object; for a non-Exception value, its ToString text
                // is appended instead of a Message.
                if (e.ExceptionObject is Exception)
                {
                    strBuilder.Append(((Exception)e.ExceptionObject).Message);
                }
                else
                {
                    strBuilder.Append(e.ExceptionObject);
                }

                GoogleAnalysis.Shared.AnalysisServices.SendExceptionTrack(strBuilder.ToString());
                // A non-Exception object is wrapped in a new Exception that carries its text, so
                // ReportException always receives an Exception.
                Exception finEx = new Exception();
                if (e.ExceptionObject is Exception) { finEx = e.ExceptionObject as Exception; }
                else
                    finEx = new Exception(e.ExceptionObject?.ToString());
                NetPowAnalysisUnite.NetPowAnalysisManager.ReportException(finEx);
                // Blocks this thread for five seconds before returning, which delays a terminating
                // process by that long.
                System.Threading.Thread.Sleep(5000);
            }
            catch (Exception ex) { }
        }
    }
}
