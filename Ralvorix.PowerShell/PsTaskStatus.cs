/*
 * Lists outcomes of a PowerShell task as fixed integer codes, with zero meaning success and each
 * nonzero value naming a distinct failure cause.
 */
namespace Ralvorix.PowerShell
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Keeps this enum hidden from COM clients.
    /// </summary>
    [ComVisible(false)]
    public enum PsTaskStatus
    {
        Success = 0,

        FailedDueToAnyReason = 1,

        FailedDueToHostNotFound = 2,

        FailedDueToAccessDenied = 3,

        CouldNotAddRemoteCredentials = 4,

        ScriptFailed = 5,

        ScriptSucceededWithErrors = 6,

        PowerShellNotConfiguredForRemoteAccess = 7,

        PowerShellRequestedUrlNotAvailable = 8,

        FailedDueToPowerShellConnectionTimeOut = 9
    }
}
