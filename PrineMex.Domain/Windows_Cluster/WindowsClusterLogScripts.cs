/*
 * Holds a PowerShell script that collects Hyper-V VMMS admin events and failover clustering
 * operational events from a cluster node, merging them into one list.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.WindowsCluster
{
    [ComVisible(false)]
    public static class WindowsClusterLogScripts
    {
        /// <summary>
        /// Each Get-WinEvent filter names two logs, so its 1000-event cap covers both logs together
        /// rather than each log. Across the four ID batches, at most 4000 events are returned.
        /// ParseExact needs the text in the quotes to match yyyyMMdd_HHmmss exactly when the script
        /// runs, or the script fails to get a start time. 2&gt;&amp;1 sends errors into the
        /// selected output. The merged results are sorted newest first by TimeCreated.
        /// </summary>
        public const string GetWindowsClusterHyperVLogScript =
            @"$IDS1 = 1069,1137,1155,1159,1205,1254,1641,2041,10690,10691,10692,10693,10694,10695,10696,10697,10698,10699;
            $IDS2 = 11370,11371,11372,11373,11374,11375,11376,11377,11378,11379,11550,11551,11552,11553,11554,11555,11556,11557,11558,11559;
            $IDS3 = 12050,12051,12052,12053,12054,12055,12056,12057,12058,12059,12540,12541,12542,12543,12544,12545,12546,12547,12548,12549;
            $IDS4 = 13002,14094,14100,18304,20410,20411,20412,20413,20414,20415,20416,20417,20418,20419,22052;
            $StartTime=[datetime]::ParseExact('LastWindowsClusterLogScanDate','yyyyMMdd_HHmmss',$null);
            $Logs1 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin','Microsoft-Windows-FailoverClustering/Operational'
            StartTime=$StartTime
            ID=$IDS1} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs2 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin','Microsoft-Windows-FailoverClustering/Operational'
            StartTime=$StartTime
            ID=$IDS2} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs3 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin','Microsoft-Windows-FailoverClustering/Operational'
            StartTime=$StartTime
            ID=$IDS3} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs4 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin','Microsoft-Windows-FailoverClustering/Operational'
            StartTime=$StartTime
            ID=$IDS4} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs = echo $Logs1 $Logs2 $Logs3 $Logs4 | Sort-Object -Property TimeCreated -Descending
            echo $Logs;";
    }
}
