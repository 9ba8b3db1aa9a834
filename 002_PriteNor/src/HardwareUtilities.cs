using System;
using System.IO;
using System.Net.NetworkInformation;

namespace PriteNor
{
    public class HardwareUtilities
    {
        /// <summary>
        /// The MAC address of the first up, non-loopback network interface, as a decimal number.
        /// </summary>
        public static string FindMACAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    return Convert.ToInt64(nic.GetPhysicalAddress().ToString(), 16).ToString();
                }
            }
            return "0";
        }

        /// <summary>
        /// True when nothing can be written to the root of the drive.
        /// </summary>
        public static bool DriveProtected(DriveInfo drive)
        {
            try
            {
                string probe = Path.Combine(drive.RootDirectory.FullName, Path.GetRandomFileName());
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return false;
            }
            catch
            {
                return true;
            }
        }
    }
}
