/*
 * Scans a Hyper-V host's logs through a PowerShell manager and collects the returned entries and
 * error messages into one result. ScanHyperVLogs hands the first credential that has both a
 * username and a password, with the date window, to the manager. Problems found here go into the
 * result rather than being thrown.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Scanning.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.ISA.HyperV;
using PrineMex.Logging;

namespace PrineMex.SA.HyperV;

public class HyperVLogClient : PowershellClient, IHyperVLogClient
{
    private readonly IPowerShellManager _hyperVManager;

    public HyperVLogClient(IPowerShellManager hyperVManager)
    {
        _hyperVManager = hyperVManager ?? throw new ArgumentNullException(nameof(hyperVManager));
    }

    public HyperVLogScanResult ScanHyperVLogs(
        string target,
        List<SystemCredential> credentials,
        Asset hyperVHostAsset,
        DateTime? lastHyperVLogScanDate,
        DateTime startCurrentHyperVLogsScan)
    {
        HyperVLogScanResult result = new HyperVLogScanResult();

        // An empty list ends the scan at once with one error message.
        if (credentials.Count == 0)
        {
            string message = $"No credentials configured for HyperV Host asset {hyperVHostAsset.Id} - {hyperVHostAsset.AssetUnique}";
            LogLight(message, null, LogLevel.Warning);
            result.ScanningTargetErrors.Add(message);
            return result;
        }

        foreach (SystemCredential credential in credentials)
        {
            LogLight("Scanning Hyper-V logs with credential " + credential.Name + "...", null, LogLevel.Warning);
            // Credentials missing a username or password are skipped, so for [A without password,
            // B] the scan uses B.
            if (string.IsNullOrEmpty(credential.Username) || string.IsNullOrEmpty(credential.Password))
            {
                LogLight("Skipping Hyper-V log scan, missing credentials for " + credential.Name + "...", null, LogLevel.Warning);
                continue;
            }

            // The error list is passed by ref through a local and then written back, so a list the
            // manager replaces still reaches the result.
            var scanningTargetErrors = result.ScanningTargetErrors;
            result.Logs.AddRange(_hyperVManager.ScanHyperVLogs(target, true, lastHyperVLogScanDate, startCurrentHyperVLogsScan, credential, ref scanningTargetErrors));
            result.ScanningTargetErrors = scanningTargetErrors;
            // Returns after the first usable credential, whatever the manager reports.
            return result;
        }

        // Reached only when no credential had both a username and a password.
        result.ScanningTargetErrors.Add("Tried all credentials. No successful Hyper-V scan");
        return result;
    }

    private static void LogLight(string message, Exception? exception, LogLevel logLevel)
    {
        Logger.LogSection(LogSection.HyperVAssetScanning, logLevel, exception, message, LoggingType.LogLight);
    }
}
