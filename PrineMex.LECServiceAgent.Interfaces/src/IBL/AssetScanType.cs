/*
 * Lists the kinds of asset scan, each with a fixed integer value from Normal (0) to SCCM (9).
 */
namespace PrineMex.LECServiceAgent.Interfaces.IBL;

public enum AssetScanType
{
    Normal = 0,
    IP = 1,
    PerformanceCounters = 2,
    Azure = 3,
    AWS = 4,
    VMwareWorkspaceOneUem = 5,
    EventLog = 6,
    Intune = 7,
    ChromeOS = 8,
    SCCM = 9
}
