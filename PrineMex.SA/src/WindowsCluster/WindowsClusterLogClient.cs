/*
 * Collects Hyper-V cluster logs from one cluster node through a PowerShell manager and reports
 * problems in the returned result instead of throwing. Credentials are tried in order, and any
 * without both a username and a password are skipped. The first complete credential is used for
 * the only scan, and its outcome is returned whether or not logs came back. An empty credential
 * list and a list where every entry is skipped each add one error message.
 */
using Ralvorix.Scanning.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.WindowsCluster;
using PrineMex.ISA.WindowsCluster;
using PrineMex.Logging;

namespace PrineMex.SA.WindowsCluster;

public class WindowsClusterLogClient : PowershellClient, IWindowsClusterLogClient
{
    private readonly IPowerShellManager _hyperVManager;

    public WindowsClusterLogClient(IPowerShellManager hyperVManager)
    {
        _hyperVManager = hyperVManager ?? throw new ArgumentNullException(nameof(hyperVManager));
    }

    public WindowsClusterLogScanResult ScanWindowsClusterHyperVLogs(string target, List<SystemCredential> credentials, WindowsClusterNode windowsClusterNode, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogsScan)
    {
        var result = new WindowsClusterLogScanResult();

        // An empty list returns straight away with one debug log entry and one error; a null list
        // would throw here.
        if (credentials.Count == 0)
        {
            var errorMessage = $"windows cluster node {windowsClusterNode.AssetId}, {windowsClusterNode.Asset.AssetUnique}, has no windows credentials";
            HandleLogging(errorMessage, null, LogLevel.Debug);
            result.ScanningTargetErrors.Add(errorMessage);
            return result;
        }

        foreach (var workingCredential in credentials)
        {
            HandleLogging("Connecting with: " + workingCredential.Name + " trying next", null, LogLevel.Debug);

            if (string.IsNullOrEmpty(workingCredential.Username) || string.IsNullOrEmpty(workingCredential.Password))
            {
                HandleLogging("Either username or password is not specified, trying next...", null, LogLevel.Debug);
                continue;
            }

            // The manager takes the error list by ref, so the list is copied to a local and
            // written back afterwards in case the manager replaced it.
            var scanningTargetErrors = result.ScanningTargetErrors;
            var logsResult = _hyperVManager.ScanWindowsClusterHyperVLog(target, true, lastWindowsClusterLogScanDate, startCurrentWindowsClusterLogsScan, workingCredential, ref scanningTargetErrors);
            result.ScanningTargetErrors = scanningTargetErrors;
            result.Logs.AddRange(logsResult);
            // Returns after the first usable credential without trying later ones, even if that
            // scan added errors.
            return result;
        }

        // Reached only when every credential lacked a username or a password.
        result.ScanningTargetErrors.Add("No workable credentials found.");

        return result;
    }

    private static void HandleLogging(string message, Exception? e, LogLevel logLevel)
    {
        // All messages from this client are logged under the Snmp section.
        Logger.LogSection(LogSection.Snmp, logLevel, e, message);
    }

}
