/*
 * Defines a contract for reading event logs over PowerShell. One method serves a Windows cluster
 * and one serves a Hyper-V host. Each takes the last and current scan start times and a
 * credential, and appends to a caller-owned error list.
 */
using System;
using System.Collections.Generic;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.WindowsCluster;

namespace Ralvorix.Scanning.PowerShell
{
    public interface IPowerShellManager
    {

        /// <summary>
        /// The last scan date is nullable, which allows for a target with no earlier scan. Because
        /// the error list is passed by ref, the implementation may also replace it.
        /// </summary>
        List<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, bool shouldLog,
                                                            DateTime? lastWindowsClusterLogScanDate,
                                                            DateTime startCurrentWindowsClusterLogScan,
                                                            SystemCredential credential, ref List<string> scanningTargetErrors);

        List<HyperVLog> ScanHyperVLogs(string target, bool shouldLog, DateTime? lastHyperVLogScanDate,
                                            DateTime startCurrentHyperVLogScan, SystemCredential credential,
                                            ref List<string> scanningTargetErrors);
    }
}
