/*
 * Runs PowerShell scripts against a list of hosts and records per-host and per-script outcomes. A
 * target whose name matches this machine runs in a fresh local PowerShell. Any other target gets a
 * WSMan runspace, opened by trying each credential in turn. On remote targets, a setup pipeline
 * then defines a credentials variable and runs an embedded utility script, and the scripts run
 * only if that pipeline reports true. The scripts for one target share a single PowerShell
 * instance and run in order. Each streams its output through PowerShellAsyncBuffer into its
 * PsScriptResult. Connection and script failures become statuses and messages on the result
 * objects rather than thrown exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Management.Automation;
using System.Management.Automation.Remoting;
using System.Management.Automation.Runspaces;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using PrineMex.Utilities.Logging;

namespace Ralvorix.PowerShell
{
    using PowerShell = System.Management.Automation.PowerShell;

    [ComVisible(false)]
    public partial class PsRunner
    {
        /// <summary>
        /// Decompresses the embedded payload once with UnZip and decodes it as ASCII into
        /// UtilityClassScript, which AddRemoteCredentials later appends to its setup pipeline. If
        /// decompression throws, the type fails to initialize and no PsRunner member can be used.
        /// </summary>
        static PsRunner()
        {
            UtilityClass = new byte[] {
                    0x1f, 0x8b, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00, 0x04, 0x00, 0x7d, 0x55, 0x5d, 0x6f, 0xd3, 0x30, 0x14, 0x7d, 0x9f, 0xb4, 0xff, 0xe0, 0x55, 
                    0x48, 0x4b, 0xa4, 0x60, 0x8d, 0xed, 0x8d, 0x08, 0xc1, 0xe8, 0x3e, 0xa8, 0xd8, 0x46, 0xb5, 0x6c, 0x42, 0x02, 0xf1, 0xe0, 0x3a, 0x77, 0xab, 
                    0xc1, 0xb5, 0x23, 0xdb, 0x69, 0x56, 0xa2, 0xfc, 0x77, 0xae, 0x9d, 0xb4, 0x4b, 0x58, 0xe0, 0xa5, 0x72, 0x7c, 0x7d, 0xcf, 0x3d, 0xf7, 0xdc, 
                    0x8f, 0x9e, 0xe6, 0xf9, 0xeb, 0xbb, 0x4d, 0x01, 0x24, 0xfc, 0x9e, 0xc1, 0x83, 0x50, 0xc2, 0x09, 0xad, 0xc8, 0x87, 0xc3, 0xfd, 0x3d, 0xc5, 
                    0x56, 0x60, 0x0b, 0xc6, 0x81, 0x5c, 0x31, 0x65, 0x2b, 0x80, 0x02, 0x0c, 0x9d, 0xeb, 0x0a, 0x4c, 0xb6, 0x04, 0x29, 0xeb, 0xd2, 0x0a, 0xf5, 
                    0x48, 0xb2, 0x8d, 0x75, 0xb0, 0x4a, 0xfb, 0x1f, 0xf4, 0x9a, 0x29, 0xf6, 0x08, 0x2b, 0x50, 0x8e, 0x9e, 0x96, 0x4e, 0xaf, 0x98, 0xc7, 0x1c, 
                    0x3e, 0xb9, 0x2d, 0x95, 0x13, 0x2b, 0xa0, 0x33, 0xe5, 0xc0, 0xe8, 0x22, 0x03, 0xb3, 0x16, 0x1c, 0xec, 0xf0, 0x51, 0x06, 0xbc, 0x34, 0xc2, 
                    0x6d, 0xc6, 0x6f, 0xe9, 0xdc, 0x08, 0xc5, 0x45, 0xc1, 0xe4, 0xd0, 0x7e, 0x03, 0x6e, 0x3c, 0xd6, 0x54, 0x2b, 0xeb, 0x0c, 0x13, 0x0a, 0xf2, 
                    0xf3, 0x27, 0x04, 0x79, 0xc9, 0xea, 0x52, 0xea, 0x05, 0x93, 0xe2, 0x77, 0x4b, 0xb8, 0x28, 0x17, 0x52, 0x70, 0xc2, 0x25, 0xb3, 0x96, 0xdc, 
                    0x3b, 0x21, 0xeb, 0xef, 0x67, 0x52, 0xce, 0x56, 0x85, 0x36, 0x2e, 0x9a, 0xb0, 0x7c, 0xcd, 0x0a, 0x71, 0x72, 0x4c, 0x73, 0x29, 0x27, 0x09, 
                    0x99, 0x2e, 0x99, 0xc9, 0xc0, 0x91, 0x77, 0xdb, 0x53, 0x48, 0x3d, 0x21, 0x78, 0xba, 0x62, 0xd6, 0x9d, 0x1b, 0xa3, 0x0d, 0x1a, 0x9d, 0x29, 
                    0x21, 0xfe, 0x51, 0x18, 0xb1, 0x66, 0x0e, 0x88, 0x75, 0x18, 0x89, 0x13, 0x78, 0x42, 0x11, 0x14, 0x59, 0x68, 0x2d, 0xc9, 0x95, 0x7e, 0xd4, 
                    0xea, 0xde, 0x82, 0x89, 0x90, 0xab, 0xa7, 0x26, 0x0b, 0xfb, 0xdb, 0x7f, 0xdf, 0x60, 0x39, 0x92, 0xde, 0xdd, 0x19, 0xea, 0x2a, 0x54, 0x82, 
                    0x02, 0xce, 0x9d, 0x09, 0x37, 0x73, 0xe4, 0x59, 0x69, 0x93, 0x27, 0x42, 0x39, 0x92, 0x57, 0x01, 0xc9, 0xd7, 0xb5, 0xff, 0x3d, 0x37, 0x7a, 
                    0x2d, 0x72, 0x30, 0x89, 0x81, 0x07, 0xd2, 0xf9, 0x16, 0xcb, 0x3b, 0xfd, 0x0b, 0x54, 0x9c, 0x7e, 0xbf, 0x05, 0x29, 0xd8, 0x42, 0x48, 0x54, 
                    0x17, 0xc5, 0x42, 0xad, 0xb8, 0x8b, 0xbc, 0x6a, 0x02, 0xd5, 0x51, 0x7c, 0x43, 0xbf, 0x0a, 0x29, 0x6f, 0xb4, 0x9b, 0x6a, 0x63, 0xca, 0xc2, 
                    0x65, 0xc8, 0x1e, 0x30, 0x73, 0x6c, 0x8b, 0xac, 0xe4, 0x58, 0x3d, 0x1b, 0xff, 0xe8, 0x2b, 0xf4, 0x19, 0x93, 0x02, 0x79, 0x72, 0x3c, 0x19, 
                    0x55, 0xe1, 0x5f, 0x92, 0xfd, 0x57, 0x9d, 0xa9, 0xd4, 0x16, 0x3e, 0x31, 0x95, 0x4b, 0x88, 0x3a, 0xf6, 0xcb, 0x2f, 0x8b, 0x9f, 0xc0, 0x5d, 
                    0x3c, 0x2c, 0x17, 0x72, 0x00, 0x63, 0xb5, 0x0a, 0x95, 0xf4, 0xb9, 0x20, 0xca, 0xdb, 0xd9, 0x99, 0xb0, 0x85, 0xb6, 0x6c, 0x21, 0xa1, 0xde, 
                    0x06, 0xf9, 0x2a, 0x54, 0xae, 0x2b, 0x3b, 0xcb, 0xb1, 0x5b, 0x31, 0x6d, 0x52, 0x89, 0xf4, 0x6f, 0xd3, 0x08, 0x14, 0x3e, 0xe3, 0xdb, 0x80, 
                    0x63, 0xf6, 0xe8, 0x25, 0x6c, 0x5c, 0x3b, 0xb3, 0xa9, 0xdd, 0x52, 0x58, 0x8a, 0xce, 0x98, 0x74, 0x25, 0xe8, 0xb3, 0x2b, 0x44, 0x71, 0xda, 
                    0xd9, 0x82, 0x29, 0x6d, 0x38, 0x73, 0x7c, 0x49, 0xa2, 0xf3, 0x27, 0x0e, 0x85, 0x47, 0x8e, 0x6b, 0x74, 0x68, 0x13, 0x68, 0x1f, 0x1b, 0x5d, 
                    0xa5, 0x4d, 0xd3, 0x91, 0x58, 0x6b, 0x91, 0x93, 0x9d, 0x35, 0x84, 0x12, 0x0f, 0x24, 0xda, 0x85, 0x3b, 0x78, 0x47, 0x54, 0x29, 0x65, 0x5c, 
                    0xff, 0x2f, 0x29, 0xb7, 0x2a, 0x7c, 0x71, 0x3a, 0x9f, 0xb4, 0xc7, 0xd5, 0xfb, 0xa6, 0x68, 0xa6, 0xf7, 0xe8, 0xed, 0xa3, 0xe3, 0xf1, 0x99, 
                    0x4b, 0xd3, 0xe0, 0xe2, 0x60, 0x52, 0x6e, 0x86, 0x14, 0x9b, 0x1d, 0xbb, 0xae, 0x92, 0xa3, 0x41, 0x7b, 0x1a, 0x84, 0xb6, 0x9f, 0x67, 0x53, 
                    0x03, 0x41, 0x36, 0x26, 0x09, 0xc7, 0x63, 0x5c, 0x77, 0x95, 0x76, 0xbe, 0x4b, 0xdb, 0xe2, 0x23, 0xa5, 0xf6, 0x92, 0x7e, 0xc3, 0xf5, 0x91, 
                    0xfa, 0x74, 0x43, 0x7f, 0x18, 0x9e, 0xfa, 0x66, 0x97, 0xbd, 0x5e, 0x3b, 0x4a, 0xb7, 0x6d, 0x5e, 0x7d, 0xc4, 0xf1, 0x19, 0xf1, 0xc4, 0x85, 
                    0x81, 0x63, 0xf3, 0xab, 0x17, 0x56, 0x85, 0x9c, 0xa1, 0x22, 0x7d, 0x32, 0x91, 0x27, 0x43, 0x77, 0xa3, 0x18, 0xec, 0x61, 0x17, 0x41, 0x16, 
                    0xa6, 0x32, 0x8a, 0x63, 0x7a, 0x09, 0xee, 0x05, 0x1a, 0x2a, 0xb1, 0x0b, 0x7d, 0xcd, 0x8c, 0x5d, 0x32, 0x49, 0xfb, 0x7e, 0x77, 0xfa, 0x63, 
                    0x76, 0x77, 0xdb, 0xa2, 0x6f, 0x47, 0x38, 0x4e, 0x8d, 0xa7, 0xe0, 0x97, 0x0e, 0x7d, 0xde, 0x08, 0x8a, 0x3f, 0x87, 0xc7, 0x73, 0xb7, 0x01, 
                    0x5a, 0xf0, 0xe4, 0x38, 0x39, 0x0a, 0x43, 0xdd, 0x53, 0x29, 0x4e, 0x7d, 0x0f, 0x1c, 0x18, 0x1e, 0xd7, 0x7d, 0x45, 0xb6, 0x24, 0x2e, 0xdb, 
                    0xa1, 0xc4, 0x8e, 0x38, 0x39, 0x0e, 0xb6, 0x41, 0x29, 0xbd, 0x6b, 0xc7, 0xfb, 0x60, 0xa0, 0x59, 0x5c, 0x6f, 0x01, 0xfc, 0xd7, 0x85, 0x01, 
                    0x08, 0xfc, 0xdb, 0xb7, 0x1e, 0x61, 0x17, 0x34, 0xf4, 0x68, 0xd0, 0xe9, 0xb4, 0x28, 0xb0, 0x0f, 0x42, 0xdd, 0x77, 0x0d, 0xdd, 0x2d, 0x38, 
                    0x7a, 0xa1, 0x0d, 0xfe, 0x43, 0x44, 0xd3, 0x52, 0x3a, 0xd4, 0x64, 0xa6, 0x1e, 0x34, 0xfe, 0x2b, 0xac, 0x99, 0x11, 0x4c, 0xb9, 0xee, 0x32, 
                    0x99, 0x5c, 0x30, 0x21, 0x21, 0xc7, 0xe4, 0x88, 0xd4, 0x8f, 0x04, 0xff, 0xa1, 0xdc, 0x12, 0x48, 0x89, 0x62, 0x90, 0xc3, 0xfa, 0xa8, 0x39, 
                    0xa4, 0x64, 0x24, 0x19, 0x4c, 0xb5, 0x7e, 0xd3, 0xd0, 0x49, 0x32, 0x2c, 0xdc, 0x4e, 0x8a, 0x18, 0xc9, 0x1a, 0x40, 0x7c, 0x15, 0x38, 0x8e, 
                    0xce, 0xb1, 0x37, 0xfc, 0x35, 0xcb, 0x51, 0x5f, 0x61, 0x84, 0xd8, 0x0a, 0x16, 0x8a, 0xd5, 0x5f, 0x50, 0x83, 0x4a, 0xe0, 0x30, 0x34, 0xfb, 
                    0x7b, 0x87, 0x1f, 0xf6, 0xf7, 0x5e, 0xbd, 0xdf, 0xdf, 0xfb, 0x03, 0xe5, 0x4f, 0x00, 0xb8, 0x79, 0x07, 0x00, 0x00, 0x79, 0x07, 0x00, 0x00};
            UtilityClassScript = System.Text.Encoding.ASCII.GetString(
                CommonFunctions.UnZip(UtilityClass));
        }

        /// <summary>
        /// Set only by the static constructor and read only by AddRemoteCredentials, so local
        /// targets never use it.
        /// </summary>
        private static readonly string UtilityClassScript;

        /// <summary>
        /// Gzip data followed by a four-byte uncompressed length, the layout UnZip expects.
        /// </summary>
        private static readonly byte[] UtilityClass;

        #region PowerShell Constants

        /// <summary>
        /// Values are in milliseconds and are cast to int for WSManConnectionInfo: 120000 gives a
        /// two-minute operation timeout and 60000 a one-minute connection timeout.
        /// </summary>
        private const uint PowerShellOperationTimeout = 120000;
        private const uint PowerShellConnectionTimeout = 60000;
        /// <summary>
        /// The usual WinRM ports: 5985 for HTTP and 5986 for HTTPS. They are used only when
        /// ConnectToPowerShell receives a tcpPort of -1.
        /// </summary>
        private const uint PowerShellDefaultTcpPort = 5985;
        private const uint PowerShellDefaultTcpSslPort = 5986;

        /// <summary>
        /// Declared nullable so the null can be assigned directly to the matching
        /// WSManConnectionInfo properties instead of a numeric cap.
        /// </summary>
        private static readonly int? PowerShellMaxReceivedDataPerCommand = null;
        private static readonly int? PowerShellMaxReceivedObjectSize = null;

        #endregion PowerShell Constants	

        /// <summary>
        /// Wraps the list overload with one target and one script and returns that script's result.
        /// It returns null when no script ran, for example when credentials are null or empty, the
        /// connection failed, or the setup step failed.
        /// </summary>
        public PsScriptResult Execute(string target, IList<SecureCredentials> credentials, string script, bool shouldLog = true) {
            var results = Execute(new List<string> { target }, credentials, new List<string> { script }, shouldLog);

            if (results == null || results.Count == 0 || results[0].ScriptResults == null || results[0].ScriptResults.Count == 0) {
                return null;
            }

            return results[0].ScriptResults[0];
        }

        /// <summary>
        /// Returns an empty list when any argument is null or empty; otherwise it returns exactly
        /// one PsResult per target, in input order. Each result starts as FailedDueToAnyReason.
        /// Exceptions are caught per target and recorded in ErrorMessage, so one failing host does
        /// not stop the rest.
        /// </summary>
        public List<PsResult> Execute(IList<string> targets, IList<SecureCredentials> credentials, IList<string> scripts, bool shouldLog = true) {
            if (targets == null || targets.Count == 0 || credentials == null || credentials.Count == 0 || scripts == null || scripts.Count == 0) {
                return new List<PsResult>(0);
            }

            var results = new List<PsResult>(targets.Count);
            foreach (string target in targets)
            {
                var psResult = new PsResult(target, PsTaskStatus.FailedDueToAnyReason);
                results.Add(psResult);

                try
                {
                    // For a local target, Status means the session could be created, and it is set
                    // to Success before any script runs. Script outcomes live only in
                    // ScriptResults, so a local target reports Success even if every script fails.
                    bool isLocalPowerShell = IsLocalPowerShell(target, shouldLog);
                    if (isLocalPowerShell)
                    {
                        using (PowerShell localPowerShell = PowerShell.Create())
                        {
                            psResult.Status = PsTaskStatus.Success;
                            ExecuteScripts(scripts, localPowerShell, shouldLog, ref psResult);
                        }
                    }
                    else
                    {
                        using (Runspace remoteRunspace = Connect(target, credentials, psResult, shouldLog))
                        {
                            // Leaving the loop iteration through continue still disposes the
                            // runspace. The result keeps the status and message that Connect left
                            // on it.
                            if (psResult.Status != PsTaskStatus.Success || remoteRunspace == null)
                            {
                                continue;
                            }

                            using (PowerShell remotePowerShell = PowerShell.Create()) {
                                // Scripts run in the same runspace as the setup step, and session
                                // state such as variables belongs to the runspace. This is how the
                                // scripts can see what AddRemoteCredentials defined.
                                remotePowerShell.Runspace = remoteRunspace;

                                if (shouldLog)
                                {
                                    Logging.Info("Remote PowerShell session.");
                                }

                                // Passes the PSCredential from the connection info, which is the
                                // credential Connect actually succeeded with. If setup fails, the
                                // status is CouldNotAddRemoteCredentials and no script runs.
                                if (!AddRemoteCredentials(target, remoteRunspace, remoteRunspace.ConnectionInfo.Credential, psResult, shouldLog))
                                {
                                    continue;
                                }

                                ExecuteScripts(scripts, remotePowerShell, shouldLog, ref psResult);
                            }
                        }
                    }
                
                }
                catch (Exception exception)
                {
                    if (shouldLog)
                    {
                        Logging.Error("CollectPowerShellClass: Exception: {0}", exception);
                    }
                    
                    // The message embeds the full exception text, including the stack trace.
                    // Status keeps whatever value it had when the exception was thrown; for a
                    // local target that throws midway, it stays Success.
                    psResult.ErrorMessage = string.Format("CollectPowerShellClass: Exception: {0}", exception);
                }
            }

            return results;
        }

        /// <summary>
        /// Runs the scripts in order on one PowerShell instance, numbering them from 1. Each
        /// script's result is added to result before it runs, so a throw midway leaves that script
        /// recorded as FailedDueToAnyReason. A script succeeds only when ReceivedSuccessCode
        /// accepts its last output object. If the error stream then holds records, Success drops to
        /// ScriptSucceededWithErrors and any other status becomes ScriptFailed.
        /// </summary>
        public void ExecuteScripts(IList<string> scripts, PowerShell ps, bool shouldLog, ref PsResult result)
        {
            var index = 1;
            foreach (var script in scripts)
            {
                var scriptResult = new PsScriptResult(index, PsTaskStatus.FailedDueToAnyReason);
                result.ScriptResults.Add(scriptResult);

                PSObject lastObject;
                using (var asyncDataBuffer = new PowerShellAsyncBuffer(ConsumePowerShellDataCallback, scriptResult))
                {
                    // Clearing the commands and the error stream stops the previous script's
                    // pipeline and errors from carrying over. The $error.Clear() prefix also
                    // empties the session's automatic error list, which persists across
                    // invocations in the same runspace. Passing true to AddScript runs the script
                    // in a local scope.
                    ps.Commands.Clear();
                    ps.Streams.Error.Clear();
                    ps.AddScript("$error.Clear()\r\n" + script, true);

                    if (shouldLog)
                    {
                        Logging.Debug("Invoking the script...");
                    }

                    // Input is null, and output streams into the buffer, whose callback appends
                    // every object except the held-back last one to scriptResult.Items. EndInvoke
                    // waits for the run to finish and rethrows a failed invocation, which
                    // Execute's catch records. Flush then delivers whatever the buffer still
                    // holds.
                    var invokeAsyncResult = ps.BeginInvoke<PSObject, PSObject>(null, asyncDataBuffer.Buffer);
                    ps.EndInvoke(invokeAsyncResult);
                    asyncDataBuffer.Flush();

                    // Read before the buffer is disposed. The last object is treated as the
                    // script's result code and is appended to Items only if it passes
                    // ReceivedSuccessCode, so Items ends with it only on success.
                    lastObject = asyncDataBuffer.LastObject;
                }

                var successCode = ReceivedSuccessCode(index, lastObject, scriptResult);
                if (successCode)
                {
                    scriptResult.Status = PsTaskStatus.Success;
                    scriptResult.Items.Add(lastObject);
                }

                // This check runs whatever the success code was, so when errors exist it replaces
                // any message that ReceivedSuccessCode set.
                if (ps.Streams.Error.Count > 0)
                {
                    var errorMessage = string.Format("CollectPowerShellClass: The script {0} completed {1} ", index, successCode ? "successfully" : "unsuccessfully") +
                                       "with errors:" + Environment.NewLine +
                                       GetErrorsForLogging(ps);

                    if (shouldLog)
                    {
                        Logging.Debug("Fail " + errorMessage);
                    }

                    scriptResult.ErrorMessage = errorMessage;
                    scriptResult.Status = scriptResult.Status == PsTaskStatus.Success ? PsTaskStatus.ScriptSucceededWithErrors : PsTaskStatus.ScriptFailed;
                }

                index++;
            }
        }

        /// <summary>
        /// Tries each credential in order. It stops at the first success, or when the host is
        /// reported not found, because no other credential can help an unreachable host. The
        /// runspace is returned only on Success; otherwise null is returned, and result keeps the
        /// last attempt's status and message. An empty list leaves FailedDueToAnyReason and returns
        /// null.
        /// </summary>
        private static Runspace Connect(string target, IEnumerable<SecureCredentials> credentialsList, PsResult result, bool shouldLog = true) {
            result.Status = PsTaskStatus.FailedDueToAnyReason;

            Runspace remoteRunspace = null;
            foreach (var credentialsProps in credentialsList)
            {
                remoteRunspace = ConnectToPowerShell(target, credentialsProps, result, shouldLog:shouldLog);
                if (result.Status == PsTaskStatus.Success || result.Status == PsTaskStatus.FailedDueToHostNotFound)
                {
                    break;
                }

                remoteRunspace?.Dispose();
            }

            return result.Status == PsTaskStatus.Success ? remoteRunspace : null;
        }

        private static bool IsLocalPowerShell(string target, bool shouldLog = true)
        {
            string entryHint = Dns.GetHostEntry("localhost").HostName;
            string machineDomainName = Environment.MachineName;

            if (shouldLog)
            {
                Logging.Debug("Remote or Local Runspace: target: " + target + ", fqdn: " + entryHint + " name: " +
                               machineDomainName);
            }

          

            if (target.ToLowerInvariant() == "localhost" || target.ToLowerInvariant() == "127.0.0.1" ||
                target.ToLowerInvariant() == entryHint.ToLowerInvariant() ||
                target.ToLowerInvariant() == machineDomainName.ToLowerInvariant())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds and opens a WSMan runspace for one credential. With the defaults it connects over
        /// HTTP on port 5985 and skips certificate checks; Connect never overrides these. Status
        /// ends as Success only after Open returns. Otherwise it gets a status mapped from the
        /// transport error code, or stays FailedDueToAnyReason, with a message set. On failure the
        /// returned reference can point at a runspace already disposed in finally, so callers must
        /// decide by result.Status, as Connect does.
        /// </summary>
        private static Runspace ConnectToPowerShell(string target, SecureCredentials credProps, PsResult result,
            bool useSsl = false, bool validateSslCert = false, int tcpPort = -1, bool shouldLog = true)
        {
            result.Status = PsTaskStatus.FailedDueToAnyReason;
            Runspace remoteRunspace = null;

            // These placeholders only feed log lines and error messages; the real PlainUserName
            // still goes into the PSCredential.
            var userName = "NoNameSet";

            if (!string.IsNullOrEmpty(credProps.PlainUserName))
            {
                userName = credProps.PlainUserName;
            }

            if (string.IsNullOrEmpty(target))
            {
                target = "NoTargetSet";
            }

            if (shouldLog)
            {
                Logging.Info("Trying to connect to PowerShell on " + target + "...");
            }

            // -1 means choose the port from useSsl; for example, useSsl false gives 5985.
            if (tcpPort == -1)
            {
                tcpPort = (useSsl ? (int) PowerShellDefaultTcpSslPort : (int) PowerShellDefaultTcpPort);
            }

            try
            {
                if (credProps != null)
                {
                    // Create a pscredential object from the existing credentials
                    var credentials = new PSCredential(credProps.PlainUserName, credProps.Password);

                    // The two nulls leave the application name and shell URI to the library
                    // defaults. With validateSslCert false, all three Skip flags are true, which
                    // only matters when SSL is used.
                    var connectionInfo = new WSManConnectionInfo(useSsl, target, tcpPort, null, null, credentials, (int) PowerShellConnectionTimeout)
                    {
                        OperationTimeout = (int) PowerShellOperationTimeout,
                        MaximumReceivedDataSizePerCommand = PowerShellMaxReceivedDataPerCommand,
                        MaximumReceivedObjectSize = PowerShellMaxReceivedObjectSize,
                        SkipCACheck = !validateSslCert,
                        SkipCNCheck = !validateSslCert,
                        SkipRevocationCheck = !validateSslCert,
                    };

                    remoteRunspace = RunspaceFactory.CreateRunspace(connectionInfo);

                    if (shouldLog)
                    {
                        Logging.Info("Remote PowerShell runspace created, using credentials " +
                                      credProps.PlainUserName);
                    }
                }
                else
                {
                    var errorMessage = "ConnectToPowerShell: No credentials provided when connecting to remote asset " + target;
                    if (shouldLog)
                    {
                        Logging.Info(errorMessage);
                    }
                    result.ErrorMessage = errorMessage;
                }

                if (remoteRunspace != null)
                {
                    remoteRunspace.Open();
                    result.Status = PsTaskStatus.Success;
                }
            }
            catch (PSRemotingTransportException pse)
            {
                string msg;
                // Maps known transport error codes to specific statuses, and unlisted codes keep
                // FailedDueToAnyReason. Only code 53 yields FailedDueToHostNotFound, the status
                // that makes Connect stop trying further credentials.
                switch (pse.ErrorCode)
                {
                    case -2144108526:
                        msg = "ConnectToPowerShell: Caught Connection Failure To Target connecting to PowerShell on " + target + " as the user '" + userName + "'.";
                        result.Status = PsTaskStatus.PowerShellNotConfiguredForRemoteAccess;
                        break;
                    case -2144108250:
                        msg = "ConnectToPowerShell: Connection time out connecting to PowerShell on " + target + " as the user '" + userName + "'.";
                        result.Status = PsTaskStatus.FailedDueToPowerShellConnectionTimeOut;
                        break;
                    case -2144108269:
                        msg = "ConnectToPowerShell: Caught requested HTTP URL not available error connecting to PowerShell on " + string.Format("{0} as the user '{1}'. Exception: {2}", target, userName, pse);
                        result.Status = PsTaskStatus.PowerShellRequestedUrlNotAvailable;
                        break;
                    case 5:
                        msg = "ConnectToPowerShell: Caught Access Denied connecting to PowerShell on " + target + " as the user " + string.Format("'{0}'. Exception: {1}", userName, pse);
                        result.Status = PsTaskStatus.FailedDueToAccessDenied;
                        break;
                    case 53:
                        msg = "ConnectToPowerShell: Caught network path not found error connecting to PowerShell on " + string.Format("{0} as the user '{1}'. Exception: {2}", target, userName, pse);
                        result.Status = PsTaskStatus.FailedDueToHostNotFound;
                        break;
                    default:
                        msg = "ConnectToPowerShell: Unexpected Exception connecting to PowerShell on " + target + " " + string.Format("as the user '{0}'. Exception: {1}", userName, pse);
                        break;
                }

                if (shouldLog)
                {
                    Logging.Warn("runspace error: " + msg);
                }
                result.ErrorMessage = msg;
            }
            catch (Exception exception)
            {
                var msg = string.Format("ConnectToPowerShell: Exception caught when connecting to PowerShell on {0}. Exception: {1}", target, exception);
                if (shouldLog)
                {
                    Logging.Warn(msg);
                }
                result.ErrorMessage = msg;
            }
            finally
            {
                // Any failure after the runspace was created, including Open throwing, leaves it
                // unusable. It is closed here if it reached Opened, and then disposed.
                if (result.Status != PsTaskStatus.Success)
                {
                    if (remoteRunspace != null)
                    {
                        if (remoteRunspace.RunspaceStateInfo.State == RunspaceState.Opened)
                        {
                            remoteRunspace.Close();
                        }

                        remoteRunspace.Dispose();
                    }
                }
            }

            if (shouldLog)
            {
                Logging.Warn(string.Format("ConnectToPowerShell: Status when connecting to PowerShell on {0} : {1}", target, result.Status));
            }

            return remoteRunspace;
        }

        /// <summary>
        /// Runs one pipeline on the opened runspace. set-variable stores the connection's
        /// PSCredential as a variable named credentials, and then the embedded utility script runs.
        /// Setup counts as successful only when the last output object is the boolean true and the
        /// error stream is empty. No output, a non-boolean value or false sets
        /// CouldNotAddRemoteCredentials; a thrown exception does the same, and the method returns
        /// false.
        /// </summary>
        private static bool AddRemoteCredentials(string target, Runspace runspace, PSCredential credentials, PsResult result, bool shouldLog = true)
        {
            if (shouldLog)
            {
                Logging.Warn("AddRemoteCredentials: Trying to add the remote credentials and utility class to " +
                              target + ".");
            }

            bool status = false;

            try
            {
                using (PowerShell ps = PowerShell.Create())
                {
                    ps.Runspace = runspace;
                    ps.AddCommand("set-variable");
                    ps.AddParameter("-name", "credentials");
                    ps.AddParameter("-value", credentials);
                    ps.AddScript(UtilityClassScript);

                    Collection<PSObject> psOutput = ps.Invoke();
                    var result1 = psOutput.Count > 0 ? psOutput[psOutput.Count - 1].BaseObject : null;

                    if (result1 is bool resultBool)
                    {
                        status = resultBool && ps.Streams.Error.Count == 0;    
                    }
                  
                    if (!status)
                    {
                        var message = "AddRemoteCredentials: Failed adding the remote credentials and utility class to " + target +
                                      ". Errors:" + Environment.NewLine + GetErrorsForLogging(ps);
                        if (shouldLog)
                        {
                            Logging.Warn(message);
                        }
                        result.ErrorMessage = message;
                        result.Status = PsTaskStatus.CouldNotAddRemoteCredentials;
                    }
                }   
            }
            catch (Exception exception)
            {
                var message = "AddRemoteCredentials: Caught exception trying to add the remote credentials " +
                              string.Format("and utility class to {0}: {1}{2}", target, Environment.NewLine, exception);
                if (shouldLog)
                {
                    Logging.Info(message);
                }
                result.ErrorMessage = message;
                result.Status = PsTaskStatus.CouldNotAddRemoteCredentials;
            }

            return status;
        }

        /// <summary>
        /// The value itself is never inspected, only whether it exists. A script whose last output
        /// is $true, $false or 0 passes, because each has a non-null base object. A script that
        /// emits nothing fails and gets a ScriptFailed status and a message.
        /// </summary>
        private static bool ReceivedSuccessCode(int scriptNr, PSObject lastResultObject, PsScriptResult scriptResult, bool shouldLog = true)
        {
            if (lastResultObject == null)
            {
                var message = string.Format("ReceivedSuccessCode: Script {0} did not return a result code, failing the class.", scriptNr);
                if (shouldLog)
                {
                    Logging.Warn(message);
                }
                scriptResult.ErrorMessage = message;
                scriptResult.Status = PsTaskStatus.ScriptFailed;
                return false;
            }

            var returnCode = lastResultObject.BaseObject;
            if (returnCode != null)
            {
                return true;
            }

            {
                var message = string.Format("ReceivedSuccessCode: Script {0} returned failure. The results will be ignored.", scriptNr);
                if (shouldLog)
                {
                    Logging.Warn(message);
                }
                scriptResult.ErrorMessage = message;
                scriptResult.Status = PsTaskStatus.ScriptFailed;
                return false;
            }
        }

        /// <summary>
        /// Invoked for each batch the buffer delivers. ContextState is the PsScriptResult passed in
        /// when ExecuteScripts created the buffer, so the items land on the right script.
        /// </summary>
        private static void ConsumePowerShellDataCallback(object sender, PowerShellAsyncBufferDataAddedEventArgs e)
        {
            var scriptResult = (PsScriptResult)e.ContextState;
            scriptResult.Items.AddRange(e.ItemsAdded);
        }

        /// <summary>
        /// Numbers the error records from 1 and writes each record's exception text with no
        /// separator between entries, for example "1. first2. second".
        /// </summary>
        private static string GetErrorsForLogging(PowerShell ps) {
            var sb = new StringBuilder();
            var i = 1;
            foreach (ErrorRecord errorRecord in ps.Streams.Error) {
                sb.AppendFormat(CultureInfo.InvariantCulture, "{0}. {1}", i++, errorRecord.Exception);
            }

            return sb.ToString();
        }
    }
}
