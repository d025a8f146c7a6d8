/*
 * Collects Hyper-V related Windows event-log entries from a remote target and turns each returned
 * record into a domain log object. It does this by running a PowerShell script through PsRunner.
 * Both scan methods follow one flow: build the credential list, put the start date into the
 * script, run it, then either map the returned items or record an error. Errors go to the section
 * log and, when the caller passes a list, into scanningTargetErrors by ref; a successful run
 * replaces that list with an empty one. GetEventLevelId turns each record's level name into the
 * numeric level stored on the log.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Security;
using Ralvorix.PowerShell;
using PrineMex.Domain;
using PrineMex.Domain.HyperV;
using PrineMex.Domain.WindowsCluster;
using PrineMex.Utilities.Logging;
using PrineMex.Utilities.Strings;
using Error = PrineMex.Domain.Error;

namespace Ralvorix.Scanning.PowerShell
{
    public class PowerShellManager : IPowerShellManager
    {
        /// <summary>
        /// Returns the Hyper-V log entries created since lastHyperVLogScanDate, or since 30 days
        /// before startCurrentHyperVLogScan when that is null. The list is empty, never null, when
        /// the run fails or returns nothing usable.
        /// </summary>
        public List<HyperVLog> ScanHyperVLogs(string target, bool shouldLog, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogScan,
            SystemCredential credential, ref List<string> scanningTargetErrors)
        {
            // This is read once at the start so a null error list is tolerated throughout;
            // messages are only added when the caller supplied a list.
            bool hasErrorsList = (scanningTargetErrors != null);

            List<HyperVLog> hyperVLogs = new List<HyperVLog>();

            IList<SecureCredentials> credentialsList = new List<SecureCredentials>();
            // set default empty creds
            bool setCreds = credential != null && credential.Username != null && credential.Password != null;
            // A usable credential needs both Username and Password. Otherwise a single
            // SecureCredentials with an empty user and password is added and a warning is logged,
            // so the list always holds exactly one entry.
            if (setCreds)
            {
                credentialsList = new List<SecureCredentials> { new SecureCredentials(credential.Username.StringToSecureString(), credential.Password.StringToSecureString()) };
            }
            else
            {
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, "Added empty credentials due to missing parameters (DalteLor)...");
                credentialsList.Add(new SecureCredentials(string.Empty.StringToSecureString(), string.Empty.StringToSecureString()));
            }

            // This is an interpolated verbatim string, so the hashtable braces are doubled to
            // reach PowerShell as single braces. Nothing is actually interpolated; the quoted
            // LastHyperVLogScanDate text is a placeholder that is replaced below. The script
            // queries the log once per ID group with a cap of 1000 events each, merges the error
            // stream into the output with 2>&1, keeps four properties and sorts all results newest
            // first.
            string scriptToExecute  = $@"$IDS1 = 1069,1137,1155,1159,1205,1254,1641,2041,10690,10691,10692,10693,10694,10695,10696,10697,10698,10699;
            $IDS2 = 11370,11371,11372,11373,11374,11375,11376,11377,11378,11379,11550,11551,11552,11553,11554,11555,11556,11557,11558,11559;
            $IDS3 = 12050,12051,12052,12053,12054,12055,12056,12057,12058,12059,12540,12541,12542,12543,12544,12545,12546,12547,12548,12549;
            $IDS4 = 13002,14094,14100,18304,20410,20411,20412,20413,20414,20415,20416,20417,20418,20419,22052;
            $StartTime=[datetime]::ParseExact('LastHyperVLogScanDate','yyyyMMdd_HHmmss',$null);
            $Logs1 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin'
            StartTime=$StartTime
            ID=$IDS1}} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs2 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin'
            StartTime=$StartTime
            ID=$IDS2}} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs3 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin'
            StartTime=$StartTime
            ID=$IDS3}} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs4 = ( Get-WinEvent -MaxEvents 1000 -FilterHashTable @{{ 
            LogName='Microsoft-Windows-Hyper-V-VMMS-Admin'
            StartTime=$StartTime
            ID=$IDS4}} 2>&1 | Select-Object TimeCreated,Id,LevelDisplayName,Message);
            $Logs = echo $Logs1 $Logs2 $Logs3 $Logs4 | Sort-Object -Property TimeCreated -Descending
            echo $Logs;";

            // With no previous scan date, the window starts 30 days before this scan's start, so a
            // first scan reads at most the last 30 days of matching events.
            if (!lastHyperVLogScanDate.HasValue) { lastHyperVLogScanDate = startCurrentHyperVLogScan.AddDays(-30); }

            // The date format must match the ParseExact pattern inside the script. Replace swaps
            // every occurrence of the placeholder text, so that name must not appear anywhere else
            // in the script.
            scriptToExecute = scriptToExecute.Replace("LastHyperVLogScanDate", lastHyperVLogScanDate.Value.ToString("yyyyMMdd_HHmmss"));

            PsScriptResult scriptResult = null;
            var pr = new PsRunner();

            try
            {
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, "Going to run the Hyper-V Log script...");
                // An exception here leaves scriptResult null, and the check below turns that into
                // a message naming the credential.
                scriptResult = pr.Execute(target, credentialsList, scriptToExecute, shouldLog);
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, "Finished running the script... Status: " + (scriptResult == null || scriptResult.Items == null ? $"No results" : $"{scriptResult.Status.ToString()}({scriptResult.Items.Count})"));
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Error, ex, "Error during Hyper-V Log Scan:");
                if (hasErrorsList)
                {
                    // Exception text longer than 1800 characters is cut to its first 1800
                    // characters before it is added.
                    scanningTargetErrors.Add("{errorMessage} " + (ex.Message.Length > 1800 ? ex.Message.Substring(0, 1800) : ex.Message));
                }
            }

            // A null result, whether from a thrown exception or from PsRunner returning null, adds
            // a message naming the credential. With no credential, credential?.Name is null and
            // the name part of the message is empty.
            if (scriptResult == null)
            {
                if (hasErrorsList)
                {
                    scanningTargetErrors.Add("Unable to scan Hyper-V Log using credential: " + credential?.Name + ".");
                }
            }
            else
            {
                // Items are mapped when the status is Success, or when it is
                // ScriptSucceededWithErrors and the lower-cased error text contains the
                // parameter-reference message. Any other status, or null Items, goes to the else
                // branch.
                if (scriptResult.Items != null && (scriptResult.Status == PsTaskStatus.Success ||
                                                   (scriptResult.Status == PsTaskStatus.ScriptSucceededWithErrors &&
                                                    scriptResult.ErrorMessage.ToLowerInvariant()
                                                        .Contains("parameter reference (%1) could not be found"))))
                {
                    foreach (var item in scriptResult.Items)
                    {
                        // Records missing any of the four selected properties are skipped
                        // silently; the other records are still mapped.
                        if ((item.Members["TimeCreated"].Value != null) && (item.Members["Id"].Value != null) &&
                            (item.Members["LevelDisplayName"].Value != null) && (item.Members["Message"].Value != null))
                        {
                            // LastChanged takes the scan start time passed in rather than the
                            // event time, so every log from one run carries the same stamp.
                            HyperVLog log = new HyperVLog
                            {
                                EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                                EventId = Convert.ToInt32(item.Members["Id"].Value),
                                EventLevelId = GetEventLevelId((item.Members["LevelDisplayName"].Value).ToString()),
                                NtlogMessage = new NtlogMessage
                                {
                                    Message = (item.Members["Message"].Value).ToString()
                                },
                                LastChanged = startCurrentHyperVLogScan

                            };

                            hyperVLogs.Add(log);
                        }
                    }
                    // The list is passed by ref, so this replaces the caller's list with a new
                    // empty one and drops messages added earlier. Even a caller that passed null
                    // gets an empty list back.
                    scanningTargetErrors = new List<string>(); //reset errors
                }
                else {
                    // Failed or unexpected statuses are logged as warnings with PsRunner's status
                    // and error text, and the same text is added to the error list.
                    Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, $"Powershell: {scriptResult.Status} - {scriptResult.ErrorMessage}");
                    if (hasErrorsList)
                    {
                        scanningTargetErrors.Add($"{scriptResult.Status} - {scriptResult.ErrorMessage}");
                    }
                }
            }

            return hyperVLogs;
        }

        /// <summary>
        /// Follows the same flow, defaults and error handling as ScanHyperVLogs, but the script
        /// reads two logs and the results become WindowsClusterLog objects.
        /// </summary>
        public List<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, bool shouldLog, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogScan, SystemCredential credential, ref List<string> scanningTargetErrors)
        {
            bool hasErrorsList = (scanningTargetErrors != null);

            List<WindowsClusterLog> windowsClusterLogs = new List<WindowsClusterLog>();

            IList<SecureCredentials> credentialsList = new List<SecureCredentials>();
            // set default empty creds
            bool setCreds = credential != null && credential.Username != null && credential.Password != null;
            if (setCreds)
            {
                credentialsList = new List<SecureCredentials> { new SecureCredentials(credential.Username.StringToSecureString(), credential.Password.StringToSecureString()) };
            }
            else
            {
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, "Added empty credentials due to missing parameters (DalteLor)...");
                credentialsList.Add(new SecureCredentials(string.Empty.StringToSecureString(), string.Empty.StringToSecureString()));
            }

            // This is a plain verbatim string, not interpolated, so the hashtable braces are
            // single. If it is made interpolated, they must be doubled as in ScanHyperVLogs.
            // LogName lists two logs, so each ID group is searched in both, still with a cap of
            // 1000 events per group.
            string scriptToExecute = @"$IDS1 = 1069,1137,1155,1159,1205,1254,1641,2041,10690,10691,10692,10693,10694,10695,10696,10697,10698,10699;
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

            if (!lastWindowsClusterLogScanDate.HasValue) { lastWindowsClusterLogScanDate = startCurrentWindowsClusterLogScan.AddDays(-30); }

            // The quoted LastWindowsClusterLogScanDate placeholder is replaced with the date in
            // the format that ParseExact in the script expects.
            scriptToExecute = scriptToExecute.Replace("LastWindowsClusterLogScanDate", lastWindowsClusterLogScanDate.Value.ToString("yyyyMMdd_HHmmss"));

            PsScriptResult scriptResult = null;
            var pr = new PsRunner();

            try
            {
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, "Going to run the Windows Cluster Hyper-V Log script...");
                scriptResult = pr.Execute(target, credentialsList, scriptToExecute, shouldLog);
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, "Finished running the script... Status: " + (scriptResult == null || scriptResult.Items == null ? $"No results" : $"{scriptResult.Status.ToString()}({scriptResult.Items.Count})"));
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Error, ex, "Error during Windows Cluster Hyper-V Log Scan:");
                if (hasErrorsList)
                {
                    scanningTargetErrors.Add("{errorMessage} " + (ex.Message.Length > 1800 ? ex.Message.Substring(0, 1800) : ex.Message));
                }
            }

            if (scriptResult == null)
            {
                if (hasErrorsList)
                {
                    scanningTargetErrors.Add("Unable to scan Windows Cluster Hyper-V Log using credential: " + credential?.Name + ".");
                }
            }
            else
            {
                // Uses the same acceptance rule as the Hyper-V scan: Success, or
                // ScriptSucceededWithErrors carrying only the parameter-reference message.
                if (scriptResult.Items != null && (scriptResult.Status == PsTaskStatus.Success ||
                                                   (scriptResult.Status == PsTaskStatus.ScriptSucceededWithErrors &&
                                                    scriptResult.ErrorMessage.ToLowerInvariant()
                                                        .Contains("parameter reference (%1) could not be found"))))
                {
                    foreach (var item in scriptResult.Items)
                    {
                        if ((item.Members["TimeCreated"].Value != null) && (item.Members["Id"].Value != null) &&
                            (item.Members["LevelDisplayName"].Value != null) && (item.Members["Message"].Value != null))
                        {
                            WindowsClusterLog log = new WindowsClusterLog
                            {
                                EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                                EventId = Convert.ToInt32(item.Members["Id"].Value),
                                EventLevelId = GetEventLevelId((item.Members["LevelDisplayName"].Value).ToString()),
                                NtlogMessage = new NtlogMessage
                                {
                                    Message = (item.Members["Message"].Value).ToString()
                                },
                                LastChanged = startCurrentWindowsClusterLogScan

                            };

                            windowsClusterLogs.Add(log);
                        }
                    }
                    // As in ScanHyperVLogs, the caller's list is replaced by ref with an empty
                    // one, including when the caller passed null.
                    scanningTargetErrors = new List<string>(); //reset errors
                }
                else {
                    Logging.LogSection(LogSection.LogHyperVScanning, LogLevel.Warning, $"PowerShell: {scriptResult.Status} - {scriptResult.ErrorMessage}");
                    if (hasErrorsList)
                    {
                        scanningTargetErrors.Add($"{scriptResult.Status} - {scriptResult.ErrorMessage}");
                    }
                }
            }

            return windowsClusterLogs;
        }

        /// <summary>
        /// Matching is done on the lower-cased name through MyStrings.LCase, so "Warning" and
        /// "WARNING" both give 4. Any name not listed gives 0.
        /// </summary>
        public int GetEventLevelId(string levelDisplayName)
        {
            switch (MyStrings.LCase(levelDisplayName))
            {
                // Both the "critical error" and the "critical" spellings map to 2.
                case "critical error":
                case "critical":
                    return 2;
                case "error":
                    return 3;
                case "warning":
                    return 4;
                case "information":
                    return 6;
                case "verbose":
                    return 8;
                default:
                    return 0;
            }
        }
    }
}
