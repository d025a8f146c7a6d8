/*
 * Runs a remotely managed plan on behalf of a status service. Run registers and reads the command
 * parameters and optionally imports exported connections. RunCloudBackupManagedPlan then activates
 * the account or license, waits for the local service, fetches the plan XML from the status
 * client, and saves and reloads the plan. It starts the plan and sends status changes back until
 * the plan finishes, is cancelled or goes silent. The _plan field is set once the saved plan is
 * reloaded and only names the plan in the diagnostic report, which Run sends after a false result
 * or an exception.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DBUtils;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.RemoteExecService;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error.General;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Backup.Engine.WebService;
using TorbeRo.Backup.Engine.WebService.MBS;
using TorbeRo.Base;
using TorbeRo.Base.Encryption;

internal class RemoteRestoreCommand : CommandBase {
    #region private fields

    private BasePlan _plan;
    #endregion

    #region Overrides of CommandBase

    public override CommandParameter GetParameter() {
        var parameters = new CommandParameter(StringTable.RemoteRunCommandName(), StringTable.RemoteRunCommandDescription());
        parameters.MakeInternal(false);
        return parameters;
    }

    /// <summary>
    /// Builds the parameter list itself before applying arguments, because each parameter object is
    /// read back after ApplyArguments fills it.
    /// </summary>
    public override void Run(string[] args) {
        ParameterList().SetDescription(StringTable.RemoteRunUsage());

        var planIdParam = new CommandParameter(StringTable.Text127(), StringTable.PlanIdDescription());
        ParameterList().AddParameter(planIdParam);

        var accountIdParam = new CommandParameter(StringTable.AccountIdParameterName(), StringTable.AccountIdDescription());
        accountIdParam.DoeasNotContainParameters.Add(StringTable.AccountIdConflictingParameter());
        ParameterList().AddParameter(accountIdParam);

        var accountKeyParam = new CommandParameter(StringTable.Text311(), StringTable.AccountKeyDescription());
        accountKeyParam.DoeasNotContainParameters.Add(StringTable.Text254());
        accountKeyParam.SetSecret(true);
        ParameterList().AddParameter(accountKeyParam);

        var statusServiceParam = new CommandParameter(StringTable.StatusServiceParameterName(), StringTable.StatusServiceDescription());
        statusServiceParam.DoeasNotContainParameters.Add(StringTable.StatusServiceConflictingParameter());
        ParameterList().AddParameter(statusServiceParam);

        var mbsEndpointParam = new CommandParameter(StringTable.MbsEndpointParameterName(), StringTable.MbsEndpointDescription());
        ParameterList().AddParameter(mbsEndpointParam);

        var connectionsParam = new CommandParameter(StringTable.ConnectionsParameterName(), StringTable.ConnectionsDescription());
        ParameterList().AddParameter(connectionsParam);

        if(!base.ApplyArguments(args)) {
            Finish(false);
            return;
        }

        bool planIdEmpty = !planIdParam.IsSetted;
        // The status service address is always required; account ID and key are required together
        // only for MBS products. Missing values print usage and return without calling Finish,
        // unlike a failed argument parse.
        bool IsAccountEmpty = (ProductSettings.GetInstance().IsMbs && (!accountIdParam.IsSetted || !accountKeyParam.IsSetted)) || !statusServiceParam.IsSetted;

        if(planIdEmpty || IsAccountEmpty) {
            WriteRaw(ParameterList().GetUsage());
            return;
        }

        try {
            // An absent, empty or pending-marker connections value skips the import.
            if(connectionsParam.IsSetted && !string.IsNullOrEmpty(connectionsParam.Value) && connectionsParam.Value != StringTable.PendingValue()) {
                ImportConnections(connectionsParam.Value);
            }

            // A false result covers a failed license check, a service that never started and a
            // cancelled plan; the report names the plan only once it has been reloaded, otherwise
            // it uses a fallback string.
            if (!RunCloudBackupManagedPlan(statusServiceParam, mbsEndpointParam, accountIdParam, accountKeyParam, planIdParam)) {
                SendDiagnosticReport(accountIdParam.Value, StringTable.ErrorPrefix() + (this._plan != null ? this._plan.Name : StringTable.LookupString954()));
            }
        }
        catch(Exception ex) {
            AppLog.LogError(ex);
            SendDiagnosticReport(accountIdParam.Value, StringTable.ErrorPrefix() + (this._plan != null ? this._plan.Name : StringTable.LookupString954()));
        }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Decrypts and deserializes an exported connection array, marks each connection as exported
    /// and adds only those whose ID is not already in the account list, so importing the same data
    /// twice adds nothing. Settings are saved once after the loop; any failure, including
    /// decryption, is logged and swallowed so the run goes on.
    /// </summary>
    private void ImportConnections(string connectionsData) {
        try {
            BaseConnection[] cons = SerializeHelper<BaseConnection[]>.FromText(TorbeRo.Client.Options.Settings.Decrypt(connectionsData));
            for(int i = 0; i < cons.Length; i++) {
                var c = cons[i];
                c.FromExport = true;
                if(EngineSettings.Instance.Accounts.All(k => k.ID != c.ID)) {
                    c.LoadEncryptedProperties();
                    EngineSettings.Instance.Accounts.Add(c);
                }
            }
            EngineSettings.Save();
        }
        catch(Exception ex) {
            AppLog.LogError(StringTable.UnableToImportConnections(), ex);
        }
    }

    /// <summary>
    /// mbsParam receives the status service parameter, whose value is the endpoint URL of the
    /// status client; an https prefix selects transport security, and the message size limit is
    /// raised so large replies such as plan XML are accepted.
    /// </summary>
    private bool RunCloudBackupManagedPlan(CommandParameter mbsParam, CommandParameter mbsEndpointParam, CommandParameter accountIdParam, CommandParameter accountKeyParam, CommandParameter planIdParam) {
        WriteLine2(StringTable.RunCloudBackupManagedPlan());
        bool mbsHttps = mbsParam.Value.StartsWith(StringTable.HttpsPrefix());
        RMPlanStatusClient client = new RMPlanStatusClient(new BasicHttpBinding(mbsHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None) { MaxReceivedMessageSize = Int32.MaxValue }, new EndpointAddress(mbsParam.Value));
        try {
            // Forces debug logging in the live logger and in saved settings and turns off
            // auto-update before anything else runs.
            TordaFenLogger.LoggingLevel = LoggingLevel.Debug;
            WriteLine2(StringTable.SwitchLoggingLevel());
            EngineSettings.Instance.LoggingLevel = LoggingLevel.Debug;
            EngineSettings.Instance.DisableAutoUpdate = true;
            EngineSettings.Save();

            // An explicit endpoint overrides the stored MBS endpoint and is saved before
            // WebServiceFactory.Reset is called.
            if(mbsEndpointParam.IsSetted) {
                WriteLineFormat(StringTable.MbsEndpointParam(), new object[] { mbsEndpointParam.Value });
                EngineSettings.Instance.MBSEndpoint = mbsEndpointParam.Value;
                EngineSettings.Save();
                WebServiceFactory.Reset();
            }

            if(ProductSettings.GetInstance().IsMbs) {
                WriteLineFormat(StringTable.AccountParam(), new object[] { accountIdParam.Value });
                UpdateMbsAccount(accountIdParam.Value, accountKeyParam.Value, 3);
            }
            else {
                WriteLineFormat(StringTable.AccountParamCloud(), new object[] { accountIdParam.Value });
                if(!CMAccountParam(accountIdParam)) {
                    return false;
                }
            }
            WriteLine2(StringTable.WaitingForService());
            // The result of SpinUntil is ignored and the check below decides, so a service still
            // stopped after ten minutes ends the run with false.
            SpinWait.SpinUntil(() => ServiceController2.IsRunning(EngineSettings.ServiceName), TimeSpan.FromMinutes(10));
            if(!ServiceController2.IsRunning(EngineSettings.ServiceName)) {
                AppLog.LogError(StringTable.ServiceIsNotRunning());
                return false;
            }
            string planId = planIdParam.Value;
            // Cancellation is checked before fetching the plan, again before starting it, and on
            // every poll while it runs.
            if(CheckCancelStatus(client, planId)) {
                WriteLine2(StringTable.PlanIsCancelled());
                return false;
            }

            WriteLineFormat(StringTable.GettingPlan(), new object[] { planIdParam.Value });
            string xml = client.GetPlan(planIdParam.Value);
            WriteLine2(StringTable.GetPlanFromRemote());
            BasePlan plan = PlanManager.ParsePlan(xml, true);
            DateTime startTime;
            DateTime lastStatus;

            // A disk image restore plan must have a connection, or the thrown exception is
            // reported as a failed status. Its BackupPath is set to RemoteRestorePrefix even when
            // that is empty, and remote notification settings replace local ones when present.
            if(plan is RestoreDiskImagePlanBase) {
                WriteLine2(StringTable.IsRestoreDiskImagePlan());

                ((RestoreDiskImagePlanBase)plan).IsRemoteRestore = false;

                WriteLine2(StringTable.SetIsRemoteRestoreFalse());

                if(plan.GetActualConnection() == null) {
                    throw new Exception(StringTable.ConnectionIsNotFoundForPlan() + plan.ConnectionID.ToString());
                }

                string remoteRestore = ((RestoreDiskImagePlanBase)plan).RemoteRestorePrefix;
                WriteLineFormat(StringTable.FillRemoteRestorePrefix(), new object[] { remoteRestore });
                if(string.IsNullOrEmpty(remoteRestore)) {
                    WriteLine2(StringTable.RemoteRestorePrefixIsEmpty());
                }
                plan.GetActualConnection().BackupPath = remoteRestore;

                var notifications = ((RestoreDiskImagePlanBase)plan).RemoteNotification;
                if(notifications != null) {
                    WriteLine2(StringTable.ApplyNotificationSettings());
                    EngineSettings.Instance.NotificationSettings = notifications;
                }
                WriteLine2(StringTable.SaveSettingsWithRemoteRestore());
                EngineSettings.Save();
            }

            WriteLine2(StringTable.SavingPlan());
            PlanManager.SavePlan(plan);

            WriteLine2(StringTable.ReadingSavedPlan());
            // The saved plan is read back by ID, and that instance, not the parsed one, is tested,
            // started and watched.
            plan = PlanManager.GetPlan(plan.ID);
            this._plan = plan;

            // The connection test in RunPlanInternal runs only for connections that are not
            // restore-only.
            if(!plan.GetActualConnection().IsRestoreOnly) {
                WriteLine2(StringTable.PlanIsNotRestoreOnly());
                RunPlanInternal(plan);
            }
            else {
                WriteLine2(StringTable.PlanIsRestoreOnly());
            }
            // lastStatus is shared by the handler and the poll loop; each status change both
            // reaches the status service and resets the fifteen-minute silence timer.
            lastStatus = DateTime.Now;

            plan.StatusChanged += (source, args) => {
                SendStatusToMBS((PlanStatus)args.NewValue, client, planIdParam.GuidValue);
                lastStatus = DateTime.Now;
            };

            if(CheckCancelStatus(client, planId)) {
                WriteLine2(StringTable.PlanIsCancelled());
                return false;
            }
            WriteLine2(StringTable.RunningPlan());
            // A fresh status is saved and then Status is cleared, so the wait below detects the
            // start when Status becomes non-null within thirty seconds.
            plan.Status = new PlanStatus(plan.ID);
            plan.Status.SaveAlways(0);
            plan.Status = null;
            plan.Start(false, false, false);
            startTime = DateTime.Now;
            WriteLine2(StringTable.CheckingForStart());
            SpinWait.SpinUntil(() => plan.Status != null, TimeSpan.FromSeconds(30));
            if(plan.Status != null) {
                bool isTimeout = false;
                WriteLine2(StringTable.WaitingForFinish());
                // Polls with no overall timeout: each pass asks the service about cancellation and
                // stops the plan if it was cancelled, then ends once the plan is not running or no
                // status change has come for over fifteen minutes. Every pass sleeps five seconds,
                // the last one too, so even a plan that has already finished takes about five
                // seconds to be seen.
                SpinWait.SpinUntil(delegate
                {
                    if(CheckCancelStatus(client, planId)) {
                        AppLog.LogNoticeFormat(StringTable.PlanIsCancelledStop(), new object[] { plan.Name, plan.ID });
                        plan.Stop(true);
                    }
                    bool isRunning = plan.Status.IsRunning;
                    isTimeout = (DateTime.Now - lastStatus) > TimeSpan.FromMinutes(15);
                    bool finish = !isRunning || isTimeout;
                    Thread.Sleep(TimeSpan.FromSeconds(5));
                    return finish;
                });
                // After a silence, a made-up finished status is sent; otherwise the status is
                // refreshed and the real one is sent.
                if (isTimeout) {
                    WriteLine2(StringTable.RemotePlanIsNotResponding());
                    PlanStatus status = new PlanStatus(plan.ID);
                    status.Description = StringTable.RemotePlanIsNotRespondingDescription();
                    status.Mode = ExecutionStatus.Finish;
                    SendStatusToMBS(status, client, planIdParam.GuidValue);
                }
                else {
                    WriteLine2(StringTable.RefreshingStatus());
                    plan.RefreshStatus();
                    SendStatusToMBS((PlanStatus)plan.Status, client, planIdParam.GuidValue);
                }
            }
            else {
                // No status within thirty seconds counts as a failed start and is sent as a
                // finished status with that description.
                WriteLine2(StringTable.StartIsFailed());
                PlanStatus status = new PlanStatus(plan.ID);
                status.Description = StringTable.StartIsFailed();
                status.Mode = ExecutionStatus.Finish;
                SendStatusToMBS(status, client, planIdParam.GuidValue);
            }
            WriteLine2(StringTable.FinishPlanStatus());
            // From here the result is false only for a cancelled plan; every other outcome returns
            // true.
            bool IsPlanWasCancelled = plan.Status != null && plan.Status.Mode == ExecutionStatus.Cancelled;
            // For a run that is neither cancelled nor in error, backup report records since
            // startTime are scanned. Those with a message become one RemoteError with one line per
            // record (path, separator, message), so two files with messages give two lines. The
            // status is then sent again.
            if(!IsPlanWasCancelled
                && plan.Status != null && plan.Status.Error == null) {
                var records = ReportRecords.GetRecords(plan.ID, OperationTypes.Backup, true, true, true, startTime, new HistoryFieldList<HistoryFields>());
                if(records.Any(k => !string.IsNullOrEmpty(k.Message))) {
                    plan.Status.Error = RemoteError.GetInstance(string.Join(StringTable.LineSeparator(), records.Select(k => k.FilePath + StringTable.Text73() + k.Message).ToArray()));
                }
                SendStatusToMBS((PlanStatus)plan.Status, client, planIdParam.GuidValue);
            }
            return !IsPlanWasCancelled;
        }
        catch(Exception ex) {
            // The full exception text goes to the status service before the exception is rethrown.
            client.SetFailedStatusText(planIdParam.Value, new SimpleStatus() { Description = ex.ToString() });
            throw;
        }
    }

    /// <summary>
    /// Any failure, timeout or otherwise, is logged and counts as not cancelled, so an unreachable
    /// service never stops the plan.
    /// </summary>
    private bool CheckCancelStatus(RMPlanStatusClient client, string planid) {
        try {
            return client.IsPlanCancelled(planid);
        }
        catch(TimeoutException to) {
            AppLog.LogWarnFormat(StringTable.WaitRemoteTimeoutExceeded(), to.Message);
        }
        catch(Exception ex) {
            AppLog.LogError(StringTable.UnableToCheckCancelledStatus(), ex);
        }
        return false;
    }

    /// <summary>
    /// Makes up to retryCount attempts to store the credentials and update the account, saving
    /// settings when the response asks for it. After failed attempt i it waits 10*(i+1) seconds, so
    /// with 3 attempts the waits are 10, 20 and 30 seconds; if every attempt fails it returns
    /// without an error.
    /// </summary>
    private void UpdateMbsAccount(string accountId, string accountEncryptionKey, int retryCount) {

        for(int i = 0; i < retryCount; i++) {
            try {
                CredentialStore.GetInstance().SetCredentials(accountId, accountEncryptionKey);
                var updateResponse = MBSWebHelper.UpdateAccount(null, true, null, true);
                if(updateResponse.NeedToSaveSettings) {
                    EngineSettings.Save();
                }
                break;
            }
            catch(Exception ex) {
                AppLog.LogError(StringTable.UnableToActivateAccount(), ex);
            }
            Thread.Sleep(TimeSpan.FromSeconds(10 * (i + 1)));
        }
    }

    /// <summary>
    /// Uses the account ID as the license email when one is given and logs a notice if the stored
    /// product ID differs, ignoring case. It then stores the current product ID and saves before
    /// checking the key, and returns the check's result, so an inactive license ends the run as a
    /// failure.
    /// </summary>
    private bool CMAccountParam(CommandParameter accountIdParam) {
        if(!string.IsNullOrEmpty(accountIdParam.Value)) {
            LicenseData.Instance.UserEmail = accountIdParam.Value;
        }
        if(string.Compare(LicenseData.Instance.DefaultProductID, AccountFeatures.GetProductId(), StringComparison.OrdinalIgnoreCase) != 0) {
            AppLog.LogNotice(string.Format(StringTable.LicenseChanged(), LicenseData.Instance.DefaultProductID, AccountFeatures.GetProductId()));
        }
        LicenseData.Instance.DefaultProductID = AccountFeatures.GetProductId();
        LicenseData.Instance.Save();
        DateTime? nextCheck;
        string open;
        bool LicenseIsActivated = LicenseManager<LicenseService>.GetInstance().CheckKey(LicenseData.Instance.UserEmail, StringTable.Text229(), string.Empty, false, out open, out nextCheck, StringTable.Text200());
        WriteLineFormat(StringTable.CheckLicenseData(), new object[] { LicenseData.Instance.UserEmail, open, nextCheck });
        return LicenseIsActivated;
    }

    /// <summary>
    /// Tests the plan's connection with impersonation turned on and picks the timeout provider by
    /// plan type: one for VM-to-cloud restores, one for EC2 VM restores, and copy progress for the
    /// rest. Only InvalidKeyException is caught and logged; the finally block restores the earlier
    /// impersonation state either way.
    /// </summary>
    private void RunPlanInternal(BasePlan _plan) {
        var isImpersonationEnabled = ImpersonationState.Enabled;
        try {
            ImpersonationState.Enabled = true;
            BaseConnection connection = _plan.GetActualConnection();
            ConnectionTester client = new ConnectionTester(connection, null);
            client.SetTimeOut((_plan is RestoreVirtualMachinesToCloudPlan) ? new ConnectionTester.TimeoutProvider(ConnectionTester.SaveLogs) : ((_plan is CloudVMRestoreEC2Plan) ? new ConnectionTester.TimeoutProvider(ConnectionTester.SaveLogsForCloudDiskImageRestoreEC2Plan) : new ConnectionTester.TimeoutProvider(ConnectionTester.CopyProgress)));
            Action<ConnectionContext> emptyAction = null;
            client.TestOptions(emptyAction, null, true);
            new RestoreSession(connection);
            WriteLineFormat(StringTable.ConnectionIsOk(), new object[] { client.StartTimeout });

            return;
        }
        catch(InvalidKeyException k) {
            AppLog.LogError(StringTable.CryptoDataCorrupted(), k);
        }
        finally {
            ImpersonationState.Enabled = isImpersonationEnabled;
        }
    }

    /// <summary>
    /// Serializes the status to XML and sends it under the plan GUID; a failed send is only
    /// printed, so a lost status never stops the run.
    /// </summary>
    private void SendStatusToMBS(PlanStatus plsnStatus, RMPlanStatusClient client, Guid planID) {
        try {
            string plnStatus = SerializeHelper<PlanStatus>.ToXmlString(plsnStatus);
            client.SetStatus(planID.ToString(), plnStatus);
            WriteLineFormat(StringTable.StatusSentDetails(), new object[] { plsnStatus.Description, plsnStatus.Mode.ToString(), plsnStatus.Error != null ? plsnStatus.Error.GetDescription() : StringTable.Text200() });
        }
        catch(Exception ex) {
            WriteLine2(ex.Message);
        }
    }

    /// <summary>
    /// Applies the proxy, then sends a report that uses the account ID as both email and name,
    /// includes logs and leaves out system info; errors go to the console only.
    /// </summary>
    private void SendDiagnosticReport(string accountId, string message) {
        try {
            EngineSettings.Instance.Proxer.ApplyProxy();
            DiagnosticService request = new DiagnosticRequest();

            var report = new DiagnosticService.DiagnosticMessage();
            report.IncludeLogs = true;
            report.UserEmail = accountId;
            report.UserName = accountId;
            report.Details = message;
            report.AttachSystemInfo = false;

            request.Send(report);
        }
        catch(Exception ex) {
            ConsoleWriter.WriteError(ex.Message, new string[0]);
        }
    }
    #endregion
}
