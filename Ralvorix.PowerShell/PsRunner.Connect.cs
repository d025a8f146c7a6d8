using System;
using System.Collections.Generic;
using System.Linq;
using PrineMex.Utilities.Logging;

namespace Ralvorix.PowerShell
{
    public partial class PsRunner
    {
        /// <summary>
        /// Connects to the target (locally when it names this machine) with the first credentials that work, runs the
        /// script and gives its result (null when nothing ran); a handler, when given, receives the result first.
        /// </summary>
        public static PsScriptResult ConnectAndExecute(string target, IList<SecureCredentials> credentials, string script, Action<PsScriptResult> resultHandler = null)
        {
            var result = new PsRunner().Execute(target, credentials, script);
            if (result != null)
            {
                resultHandler?.Invoke(result);
            }

            return result;
        }

        /// <summary>
        /// Whether a shell on the target can be opened with these credentials: Success for this machine, else the status
        /// of the remote connection attempt (which is closed again).
        /// </summary>
        public PsTaskStatus CanConnect(string target, SecureCredentials credentials)
        {
            if (IsLocalPowerShell(target, false))
            {
                return PsTaskStatus.Success;
            }

            var result = new PsResult(target, PsTaskStatus.FailedDueToAnyReason);
            using (Connect(target, new[] { credentials }, result, false))
            {
                return result.Status;
            }
        }

        /// <summary>
        /// Logs where a remote shell to the target would go and with which accounts.
        /// </summary>
        public static void LogRemoteShellDetails(string target, IList<SecureCredentials> credentials)
        {
            var users = credentials == null ? string.Empty : string.Join(", ", credentials.Select(credential => credential?.PlainUserName));
            Logging.Debug($"PowerShell target: {target}, local: {IsLocalPowerShell(target, false)}, ports: {PowerShellDefaultTcpPort}/{PowerShellDefaultTcpSslPort}, accounts: {users}");
        }
    }
}
