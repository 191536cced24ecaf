/*
 * Reports the connection type by scanning the network interfaces that are up, and returns an empty
 * string when none is up.
 */
using System.Net.NetworkInformation;

namespace SyreVex.Support.Helpers
{
    internal static class NetworkTypeHelper
    {
        internal static string GetNetworkType()
        {
            string networktype = "";
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    // Each interface that is up overwrites the answer, so the last one wins, and
                    // any type other than Ethernet is reported as WIFI.
                    networktype = (ni.NetworkInterfaceType.ToString().ToUpper() == "ETHERNET") ? "ETHERNET" : "WIFI";
                }
            }
            return networktype;
        }
    }
}
