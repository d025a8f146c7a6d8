/*
 * Kinds of extra Citrix host information, numbered 1 to 10; OtherConfiguration is 7 here but 4 in
 * the guest enum.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum CitrixHostExtraInfoType
    {
        BiosString = 1,
        Capability = 2,
        ChipsetInfo = 3,
        CpuInfo = 4,
        LicenseParameter = 5,
        LicenseServer = 6,
        OtherConfiguration = 7,
        SoftwareVersion = 8,
        SupportedBootloaders = 9,
        VirtualHardwarePlatformVersions = 10
    }
}
