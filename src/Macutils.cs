using System;
using System.Linq;
using System.Net.NetworkInformation;

[Serializable]
public class Macutils
{
    /// <summary>
    /// Returns the hardware address of the first network interface that is up and not loopback,
    /// in dash form such as 02-FC-00-00-00-01, or "none" when there is no such interface.
    /// </summary>
    public static string GetMac()
    {
        NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces().FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length > 0);
        if (nic == null) return "none";
        return string.Join("-", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
    }
}
