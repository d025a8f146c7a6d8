/*
 * Names scan progress states, each pinned to an explicit integer from 1 to 9.
 */
namespace PrineMex.Status.Data.Domain;

public enum ScanProgressType
{
    InQueue = 1,
    InProcess = 2,
    InIPQueue = 3,
    InIPProcess = 4,
    NoAction = 5,
    InInstallQueue = 6,
    InInstallProcess = 7,
    AlternativeScan = 8,
    DalteLorAndBriviVel = 9
}
