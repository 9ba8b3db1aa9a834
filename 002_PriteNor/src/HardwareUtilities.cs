using System;
using System.IO;
using System.Net.NetworkInformation;

namespace PriteNor
{
    public class HardwareUtilities
    {
        /// <summary>
        /// The MAC address of the first non-loopback network interface that has one, up or not, as a decimal number.
        /// </summary>
        public static string FindMACAddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                string address = nic.GetPhysicalAddress().ToString();
                if (address != "" && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    return Convert.ToInt64(address, 16).ToString();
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
