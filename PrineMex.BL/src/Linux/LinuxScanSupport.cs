using System.Runtime.CompilerServices;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Domain.Linux;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Softwares;

namespace PrineMex.BL.Linux;

/// <summary>The log texts of the Linux scan's save: each is a placeholder.</summary>
internal static class Translate
{
    public const string TimeProcessMemoryDevicesInfo = "[lost: Translate.TimeProcessMemoryDevicesInfo]";
    public const string LetsCheckMemoryDevices = "[lost: Translate.LetsCheckMemoryDevices]";
    public const string TimeProcessMemoryModulesInfo = "[lost: Translate.TimeProcessMemoryModulesInfo]";
    public const string LetsCheckMemoryModules = "[lost: Translate.LetsCheckMemoryModules]";
    public const string TimeProcessLinuxNetDetecInfo = "[lost: Translate.TimeProcessLinuxNetDetecInfo]";
    public const string CheckIfDeleteNetDetecInDB = "[lost: Translate.CheckIfDeleteNetDetecInDB]";
    public const string TimeProcessOpticalDrivesInfo = "[lost: Translate.TimeProcessOpticalDrivesInfo]";
    public const string LetsCheckOpticalDrives = "[lost: Translate.LetsCheckOpticalDrives]";
}

/// <summary>Puts a Linux scan's result on the scanned device (the scan itself names the device as it identifies it).</summary>
public static class LinuxScanMapper
{
    public static ScanningAsset MapLinuxScanResultToAsset(LinuxScanResult linuxScanResult, ScanningAsset device)
    {
        device.LinuxScanResult = linuxScanResult;
        if (linuxScanResult == null)
            return device;
        device.AssetType = AssetTypes.Linux;
        device.ScanSuccessful = linuxScanResult.SectionInfos.Any(section => section.SectionScanned);
        return device;
    }
}

/// <summary>One package of a scan: the same catalogue entry (name, publisher, application id).</summary>
public class LinuxSoftwareComparer : IEqualityComparer<LinuxSoftware>
{
    private static readonly SoftwareUniComparer UniComparer = new();

    public bool Equals(LinuxSoftware x, LinuxSoftware y) =>
        ReferenceEquals(x, y) || (x != null && y != null && UniComparer.Equals(x.SoftwareUni, y.SoftwareUni));

    public int GetHashCode(LinuxSoftware obj) => obj?.SoftwareUni == null ? 0 : UniComparer.GetHashCode(obj.SoftwareUni);
}

/// <summary>Catalogue entries alike by name, publisher, application id and OS type (case aside, as the database compares).</summary>
public class SoftwareUniComparer : IEqualityComparer<SoftwareUni>
{
    public bool Equals(SoftwareUni x, SoftwareUni y) =>
        ReferenceEquals(x, y) || (x != null && y != null && x.OSType == y.OSType &&
                                  string.Equals(x.SoftwareName, y.SoftwareName, StringComparison.OrdinalIgnoreCase) &&
                                  string.Equals(x.SoftwarePublisher ?? "", y.SoftwarePublisher ?? "", StringComparison.OrdinalIgnoreCase) &&
                                  string.Equals(x.ApplicationId ?? "", y.ApplicationId ?? "", StringComparison.OrdinalIgnoreCase));

    public int GetHashCode(SoftwareUni obj) =>
        obj == null ? 0 : HashCode.Combine(obj.OSType, StringComparer.OrdinalIgnoreCase.GetHashCode(obj.SoftwareName ?? ""),
            StringComparer.OrdinalIgnoreCase.GetHashCode(obj.SoftwarePublisher ?? ""));
}

public partial class LinuxScanningManager
{
    /// <summary>The start of a log line: this class, the calling member and what it does.</summary>
    private static string GetLogMessageStart(string action = null, [CallerMemberName] string caller = "") =>
        $"{nameof(LinuxScanningManager)}.{caller}{(action == null ? "" : ": " + action)}";

    /// <summary>The same disk: its name (sda, nvme0n1 ...) and, when both tell one, its serial.</summary>
    private static bool ArePhysicalHardDisksEqual(LinuxPhysicalHardDisk saved, LinuxPhysicalHardDisk scanned) =>
        string.Equals(saved.Name, scanned.Name, StringComparison.OrdinalIgnoreCase) &&
        (string.IsNullOrEmpty(saved.Serial) || string.IsNullOrEmpty(scanned.Serial) || saved.Serial == scanned.Serial);
}
