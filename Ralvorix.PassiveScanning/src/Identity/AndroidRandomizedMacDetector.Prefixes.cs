namespace Ralvorix.PassiveScanning.Identity;

public static partial class AndroidRandomizedMacDetector
{
    /// <summary>
    /// Start of the default host name Android sends in DHCP option 12 ("android-" + device id).
    /// </summary>
    private const string HostNamePrefix = "android-";

    /// <summary>
    /// Start of the vendor class id Android sends in DHCP option 60 ("android-dhcp-" + OS version).
    /// </summary>
    private const string VendorClassIdPrefix = "android-dhcp-";
}
