// Stand-ins for the clients of two outside analytics services, GoogleAnalysis.Shared and
// NetPowAnalysisUnite, which no registry here serves. Each call is written, with the values that it
// was given, as a line to System.Diagnostics.Trace; nothing is sent anywhere.
using System;
using System.Diagnostics;

namespace GoogleAnalysis.Shared
{
    public enum DataServicesPlatform { MicrosoftStore }

    public static class AnalysisServices
    {
        public static void Init(string propertyId, string appName, string appVersion, DataServicesPlatform platform)
        {
            Trace.WriteLine($"AnalysisServices.Init propertyId={propertyId} appName={appName} appVersion={appVersion} platform={platform}");
        }

        public static void Start()
        {
            Trace.WriteLine("AnalysisServices.Start");
        }

        public static void SendExceptionTrack(string description)
        {
            Trace.WriteLine($"AnalysisServices.SendExceptionTrack {description}");
        }
    }
}

namespace NetPowAnalysisUnite
{
    public enum DataServicesPlatform { MicrosoftStore }

    public static class NetPowAnalysisManager
    {
        public static void ReportAppLaunch(string programId, string version, DataServicesPlatform channel, long firstInstallTime, long lastUpdateTime, string name)
        {
            Trace.WriteLine($"NetPowAnalysisManager.ReportAppLaunch programId={programId} version={version} channel={channel} firstInstallTime={firstInstallTime} lastUpdateTime={lastUpdateTime} name={name}");
        }

        public static void ReportException(Exception exception)
        {
            Trace.WriteLine($"NetPowAnalysisManager.ReportException {exception}");
        }
    }
}
