/*
 * Runs one backup, restore or check plan in its own process. RunPlan turns switches in the
 * argument list into a run context and flags, and loads the plan named by the first remaining
 * argument. It then sets up logging and status, picks a concrete engine from the plan's runtime
 * type, and calls Run2. The fields _plan, _runner and _status are shared by RunPlan, the two
 * exception handlers and FinishRunners, and the handlers forward errors only once _runner is
 * assigned. On every exit path the finally block calls FinishRunners and disposes any runner that
 * was created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Options;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.Exchange;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Status.Monitoring;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Base;


/// <summary>
/// Holds the state of a single plan run; one instance is created per process by Program.Main.
/// </summary>
internal class PlanRunner
{
    /// <summary>
    /// Engine chosen for the plan; it stays null until the type dispatch in RunPlan succeeds, which
    /// the catch block and both handlers check before using it.
    /// </summary>
    private BackupEngine _runner;
    /// <summary>
    /// Plan loaded from the first positional argument; the engine constructors, the error report
    /// and FinishRunners' caller all depend on it.
    /// </summary>
    private BasePlan _plan;
    /// <summary>
    /// Status record for the plan, created right after the plan is loaded; WriteErrorToStatus needs
    /// it to be set.
    /// </summary>
    private PlanStatus _status;

    /// <summary>
    /// Records a plain text error as a GeneralError, saves the status as Failed through SaveAlways,
    /// and then logs the same text.
    /// </summary>
    private void WriteErrorToStatus(string errorStr)
    {
        this._status.Error = new GeneralError(errorStr);
        this._status.SaveAlways(ExecutionStatus.Failed);
        Logger.Error(errorStr);
    }



    /// <summary>
    /// Builds the label used in the start log line and as the title of every progress line. A
    /// restart of a failed backup overrides the plan type. The type tests run in order, so a plan
    /// that matches an earlier test never reaches a later one. Any start mode without a localized
    /// label falls back to the enum name, for example CreateDiffBackup on a Plan.
    /// </summary>
    private string FormatPlanType(BasePlan plan, PlanStartMode startType)
    {
        if (startType == PlanStartMode.RestartFailedBackup)
            return StringTable.LookupString917();

        if (plan is BackupDatabasePlan)
        {
            switch (startType)
            {
                case PlanStartMode.RunManually:
                    return StringTable.LookupString918();
                case PlanStartMode.CreateDiffBackup:
                    return StringTable.LookupString919();
                case PlanStartMode.CreateTransactionalLogBackup:
                    return StringTable.LookupString920();

                default:
                    return startType.ToString();
            }
        }
        if (plan is Plan)
        {
            switch (startType)
            {
                case PlanStartMode.RunManually:
                    // A manual run of a Plan is labelled by UseDifferentialUpload, while a
                    // scheduled run always gets the same label as the non-differential manual
                    // case.
                    if (((Plan)plan).UseDifferentialUpload)
                    {
                        return StringTable.LookupString921();
                    }
                    return StringTable.LookupString922();
                case PlanStartMode.ScheduledBackup:
                    return StringTable.LookupString922();
                default:
                    return startType.ToString();
            }
        }
        if (plan is BaseBackupPlan)
        {
            switch (startType)
            {
                case PlanStartMode.RunManually:
                    return StringTable.LookupString921();
                case PlanStartMode.ScheduledBackup:
                    return StringTable.LookupString918();

                default:
                    return startType.ToString();
            }
        }
        else
        {
            // For every other plan type, only a manual start has a localized label.
            if (startType == PlanStartMode.RunManually)
                return StringTable.LookupString923();

            return startType.ToString();
        }
    }

    /// <summary>
    /// Returns true only when the engine's Run2 reports success. It returns false when no plan
    /// argument remains, when the plan's running-marker file already exists, or when any exception
    /// is caught.
    /// </summary>
    public bool RunPlan(string[] args)
    {
        try
        {
            // The checked multiplication throws OverflowException if the configured delay times
            // 1000 exceeds int range, and the catch below handles it; a 30 s setting waits 30000
            // ms.
            Thread.Sleep(checked(ServiceSettings.Instance.PlanStartDelaySec*1000));

            bool fullBackup = false;
            bool manualTrueFullBackup = false;
            // Manual start is the default. Each switch found below replaces the context, so when
            // several switches are given the last check in this order wins. For example, the full
            // switch together with the diff switch yields a CreateDiffBackup context while
            // fullBackup stays true.
            var user = new RunContext(PlanStartMode.RunManually);
            BackupType backupType = BackupType.Backup;
            bool restartFailed = false;
            var lstArgs = new List<string>(args);
            // Each recognised switch is removed so that the list keeps only positional arguments:
            // the plan identifier first, then an optional settings folder.
            if (lstArgs.Contains(BasePlan.FullParameterSwitch))
            {
                lstArgs.Remove(BasePlan.FullParameterSwitch);
                fullBackup = true;
                user = new RunContext(PlanStartMode.ScheduledBackup);
            }

            if (lstArgs.Contains(BasePlan.ManualTrueFullParameterSwitch))
            {
                lstArgs.Remove(BasePlan.ManualTrueFullParameterSwitch);
                fullBackup = true;
                manualTrueFullBackup = true;
                user = new RunContext(PlanStartMode.FullBackup);
            }

            if (lstArgs.Contains(BasePlan.RestartFailedSwitch))
            {
                lstArgs.Remove(BasePlan.RestartFailedSwitch);
                restartFailed = true;
                user = new RunContext(PlanStartMode.RestartFailedBackup);
            }

            if (lstArgs.Contains(BasePlan.Incremental0BackupSwitch))
            {
                lstArgs.Remove(BasePlan.Incremental0BackupSwitch);
                user = new RunContext(PlanStartMode.CreateMasterFullBackupForInc);
            }

            if (lstArgs.Contains(BasePlan.DiffBackupSwitch))
            {
                lstArgs.Remove(BasePlan.DiffBackupSwitch);
                backupType = BackupType.Diff;
                user = new RunContext(PlanStartMode.CreateDiffBackup);
            }

            if (lstArgs.Contains(BasePlan.TLogBackupSwitch))
            {
                lstArgs.Remove(BasePlan.TLogBackupSwitch);
                backupType = BackupType.TransactionalLog;
                user = new RunContext(PlanStartMode.CreateTransactionalLogBackup);
            }

            // If nothing is left after the switches are stripped, the run stops before any
            // bootstrapping or logging setup.
            if (lstArgs.Count == 0)
            {
                Logger.Error(StringTable.LookupString924());
                Console.WriteLine(StringTable.LookupString925());
                return false;
            }

            ServiceBootstrap.Init();
            EngineBootstrap.EnableIPv6Support();

            // A second positional argument replaces the default settings folder; it is assigned
            // before the settings instance is read on the following lines.
            if (lstArgs.Count > 1)
            {
                EngineSettings.DefaultSettingsFolder = lstArgs[1];
            }
            TordaFenLogger.InMemoryEventListSize = EngineSettings.Instance.LogInMemoryEventListSize;
            // Logging writes to the task scheduler log file until the plan is known and its own
            // log file name is set below.
            TordaFenLogger.LogFileName = EngineSettings.TaskSchedulerLogFileName;
            EngineSettings.UIInitWaitNoMoreRequired();
            // Handlers are hooked before the plan is loaded; until a runner exists they only log.
            Application.ThreadException += HandleThreadException;
            AppDomain.CurrentDomain.UnhandledException += HandleUnhandledException;
            ThreadExceptionHook.AddCustomThreadExceptionHandling(HandleThreadException);
            // The plan is looked up from the first positional argument.
            _plan = PlanCleaner.GetPlan(lstArgs[0]);

            StatusNotifier.SetStartMode(new PlanStartedEvent(String.Format(StringTable.LookupString926(), _plan.ID),
                                                                                 CallBackEventTypes.Info, true));
            EngineSettings.SetBandwidthLimit(EngineSettings.Instance);
            TordaFenLogger.SetMaxSizeRollBackups(EngineSettings.Instance.LogMaxSizeRollBackups);
            // The log file is switched to the plan's own file before logging is started.
            TordaFenLogger.LogFileName = _plan.GetLogFileName();
            TordaFenLogger.Start(EngineSettings.Instance.LogMaxSizeRollBackups);
            TordaFenLogger.SetMaxSizeRollBackups(-1);
            TordaFenLogger.LoggingLevel = EngineSettings.Instance.LoggingLevel;

            // The status is saved as NotStarted before the running check, so a run that stops at
            // that check leaves this state recorded.
            _status = new PlanStatus(_plan.ID);
            _status.SetEngineMode();
            _status.Save(ExecutionStatus.NotStarted);

            // For archive plans, events are also saved to a file in the common log folder;
            // FinishRunners later ends that saving and moves the file.
            if (_plan.IsArchive)
            {
                TordaFenLogger.StartSavingEventsToFile(EngineSettings.CommonLogFolder, _plan.ID, 30000);
            }
            Logger.Info(StringTable.LookupString927());
            Logger.Info(StringTable.LookupString928(), EngineSettings.ProductName, FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
            // The label is computed from the final run context chosen by the switches and is
            // reused as the progress-line title.
            var startType = FormatPlanType(_plan, user.GetStartMode());
            if (_plan != null)
            {
                Logger.Info(StringTable.LookupString929(), _plan.Name, _plan.ID, _plan.GetType().Name, startType);
            }

            if (!String.IsNullOrEmpty(EngineSettings.Instance.MBSEndpoint))
            {
                Logger.Info(StringTable.LookupString930(), EngineSettings.Instance.MBSEndpoint);
            }

            Logger.InfoFormat(StringTable.LookupString931(), Thread.CurrentThread.CurrentUICulture, Thread.CurrentThread.CurrentCulture);

            // An existing running-marker file for this plan means another run holds it, so this
            // run returns false; the finally block still runs, but there is no runner to dispose.
            if (MutexManager.IsFileExists(_plan.GetPlanIsRunningMutexPath()))
            {
                Logger.Warn(StringTable.LookupString932());
                return false;
            }

            // The plan flag is set first, and then local users get modify rights on the marker
            // file path.
            BackupEngine.SetPlanFlag(_plan);
            MutexManager.GiveLocalUserModifyRightToFile(_plan.GetPlanIsRunningMutexPath());

            // Engine dispatch: the first matching branch wins. For ESXi, Hyper-V, Plan and
            // disk-image backups, IsArchive selects between two engines. Every remote cloud
            // restore goes to Ec2DiskImageRestoreJob, whatever its target.
            if (_plan is VmFileLevelRestorePlan)
            {
                _runner = new VmFileLevelRestoreOperation((VmFileLevelRestorePlan) _plan);
            }
            else if (_plan is RestoreVirtualMachinesToTestPlan)
            {
                _runner = new VirtualMachineTestRestore((RestoreVirtualMachinesToTestPlan)_plan);
            }
            else if (_plan is RestoreVirtualMachinesToCloudPlan)
            {
                if ((_plan as RestoreVirtualMachinesToCloudPlan).IsRestoreToEC2())
                {
                    if ((_plan as RestoreVirtualMachinesToCloudPlan).IsRemoteRestore)
                    {
                        _runner = new Ec2DiskImageRestoreJob((RestoreVirtualMachinesToCloudPlan)_plan);
                    }
                    else
                    {
                        _runner = new Ec2RestoreTask((RestoreVirtualMachinesToCloudPlan)_plan);
                    }
                }
                else if ((_plan as RestoreVirtualMachinesToCloudPlan).IsRestoreToAzure())
                {
                    if ((_plan as RestoreVirtualMachinesToCloudPlan).IsRemoteRestore)
                    {
                        _runner = new Ec2DiskImageRestoreJob((RestoreVirtualMachinesToCloudPlan)_plan);
                    }
                    else
                    {
                        _runner = new AzureVmRestoreJob((RestoreVirtualMachinesToCloudPlan)_plan);
                    }
                }
                else if ((_plan as RestoreVirtualMachinesToCloudPlan).IsRestoreToGoogleCloudEngine())
                {
                    if ((_plan as RestoreVirtualMachinesToCloudPlan).IsRemoteRestore)
                    {
                        _runner = new Ec2DiskImageRestoreJob((RestoreVirtualMachinesToCloudPlan)_plan);
                    }
                    else
                    {
                        _runner = new GceRestoreTask((RestoreVirtualMachinesToCloudPlan)_plan);
                    }
                }
                else if ((_plan as RestoreVirtualMachinesToCloudPlan).IsRestoreToVirtualDisk())
                {
                    _runner = new VirtualDiskRestoreTask((RestoreVirtualMachinesToCloudPlan)_plan);
                }
                else
                {
                    // A cloud restore plan with no recognised target throws here, while _runner is
                    // still null, so the catch block writes only the event log entry.
                    throw new Exception(String.Format(StringTable.LookupString933(), _plan, _plan.ID));
                }
            }
            else if (_plan is RestoreDiskImageTestPlan)
            {
                if ((_plan as RestoreDiskImageTestPlan).IsRemoteRestore)
                {
                    _runner = new Ec2DiskImageRestoreJob((RestoreDiskImageTestPlan)_plan);
                }
                else
                {
                    var rdi = (RestoreDiskImageTestPlan) _plan;
                    _runner = new DiskImageRestoreTask(rdi);
                    // A test restore that carries a parent session or parent plan always has
                    // notifications switched on.
                    if (rdi.ParentSessionId != Guid.Empty || rdi.ParentPlanId != Guid.Empty)
                    {
                        _plan.Notification.SendNotification = true;
                    }
                }
            }
            else if (_plan is RestoreDiskImagePlan)
            {
                // An AMI restore type is checked before any destination test, so it takes priority
                // over the EC2, Azure and Google targets.
                if ((_plan as RestoreDiskImagePlan).DiskImageRestoreType == DiskImageRestoreTypeEnum.RestoreAmi)
                {
                    _runner = new DiskImageRestorer((RestoreDiskImagePlan) _plan);
                }
                else if ((_plan as RestoreDiskImagePlan).IsRestoreToEC2())
                {
                    if ((_plan as RestoreDiskImagePlan).IsRemoteRestore)
                    {
                        _runner = new Ec2DiskImageRestoreJob((RestoreDiskImagePlan)_plan);
                    }
                    else
                    {
                        _runner = new DiskImageEc2Restore((RestoreDiskImagePlan) _plan);
                    }
                }
                else if ((_plan as RestoreDiskImagePlan).IsRestoreToAzure())
                {
                    if ((_plan as RestoreDiskImagePlan).IsRemoteRestore)
                    {
                        _runner = new Ec2DiskImageRestoreJob((RestoreDiskImagePlan)_plan);
                    }
                    else
                    {
                        _runner = new AzureRestoreTask((RestoreDiskImagePlan) _plan);
                    }
                }
                else if ((_plan as RestoreDiskImagePlan).IsRestoreToGoogleCloudEngine())
                {
                    if ((_plan as RestoreDiskImagePlan).IsRemoteRestore)
                    {
                        _runner = new Ec2DiskImageRestoreJob((RestoreDiskImagePlan)_plan);
                    }
                    else
                    {
                        _runner = new RestoreDiskImageStep((RestoreDiskImagePlan) _plan);
                    }
                }
                else if ((_plan as RestoreDiskImagePlan).DiskImageRestoreType == DiskImageRestoreTypeEnum.RestoreVirtualDisk)
                {
                    _runner = new VMwareRestoreTask((RestoreDiskImagePlan)_plan);
                }
                else
                {
                    _runner = new RestoreDiskImageTask((RestoreDiskImagePlan) _plan);
                }
            }
            else if (_plan is CloudVMRestoreEC2Plan)
            {
                _runner = new CloudVmEc2RestoreTask((CloudVMRestoreEC2Plan)_plan);
            }
            else if (_plan is BaseCloudBackupPlan)
            {
                _runner = new CloudBackupRunner((BaseCloudBackupPlan)_plan);
            }
            else if (_plan is BackupVirtualMachinesESXiPlan && _plan.IsArchive)
            {
                _runner = new EsxiBackupTask((BackupVirtualMachinesESXiPlan)_plan);
            }
            else if (_plan is BackupVirtualMachinesESXiPlan)
            {
                _runner = new EsxiVmBackupJob((BackupVirtualMachinesESXiPlan) _plan);
            }
            else if (_plan is BackupVirtualMachinesHyperVPlan && _plan.IsArchive)
            {
                _runner = new HyperVBackupTask((BackupVirtualMachinesHyperVPlan)_plan);
            }
            else if (_plan is BackupVirtualMachinesHyperVPlan)
            {
                _runner = new HyperVPlanRunner((BackupVirtualMachinesHyperVPlan)_plan);
            }
            else if (_plan is Plan)
            {
                if (!_plan.IsArchive)
                {
                    _runner = new BackupRun((Plan) _plan);
                }
                else
                {
                    _runner = new ArchiveBackupJob((Plan) _plan);
                }
            }
            else if (_plan is BackupDatabasePlan)
            {
                // Only the SQL engine receives the backup type chosen by the diff or
                // transaction-log switch.
                _runner = new SqlBackupEngine((BackupDatabasePlan)_plan);
                ((SqlBackupEngine)_runner).ToWebActionInfo(backupType);
            }
            else if (_plan is BackupPostgreSQLPlan)
            {
                _runner = new PostgreSqlBackupJob((BackupPostgreSQLPlan)_plan);
            }
            else if (_plan is RestorePlan)
            {
                _runner = new RestorePlanTask((RestorePlan) _plan);
            }
            else if (_plan is BackupExchangePlan)
            {
                _runner = new ExchangeBackupEngine((BackupExchangePlan) _plan);
            }
            else if (_plan is BackupSystemImagePlan)
            {
                _runner = new SystemImageBackupTask((BackupSystemImagePlan) _plan);
            }
            else if (_plan is RestoreDatabaseFilesPlan || _plan is RestoreDatabasePlan)
            {
                _runner = new SqlDatabaseBackupJob((IDatabaseRestorePlan)_plan);
            }
            else if (_plan is RestoreVirtualMachinesESXiPlan)
            {
                _runner = new EsxiRestoreJob((RestoreVirtualMachinesESXiPlan) _plan);
            }
            else if (_plan is RestoreVirtualMachinesHyperVPlan)
            {
                _runner = new HyperVRestoreOperation((RestoreVirtualMachinesHyperVPlan)_plan);
            }
            else if (_plan is ConsistencyCheckPlan)
            {
                _runner = new ConsistencyCheckRunner((ConsistencyCheckPlan) _plan);
            }
            else if (_plan is BackupDiskImagePlan && _plan.IsArchive)
            {
                _runner = new DiskImageBackupTask((BackupDiskImagePlan) _plan);
            }
            else if (_plan is BackupDiskImagePlan && !_plan.IsArchive)
            {
                _runner = new NonArchiveDiskImageBackupTask((BackupDiskImagePlan) _plan);
            }
            else if (_plan is CloudVMBackupEC2Plan)
            {
                _runner = new Ec2ImageBackupJob((CloudVMBackupEC2Plan)_plan);
            }
            else
            {
                // A plan type that matches no branch ends the run through the catch block.
                throw new NotSupportedException();
            }

            // The support check runs after the runner is built, so when this throws, the catch
            // block can still save the error into the runner's status and send notifications.
            if (!PlanCleaner.CheckPlanSupport(_plan))
            {
                throw new PlanTypeNotSupportedException();
            }

            // For engines other than ArchiveBackupEngine, event-file saving is ended and the file
            // moved before the run. For archive engines it goes on until the finally block.
            if (!(_runner is ArchiveBackupEngine))
            {
                FinishRunners();
            }

            _runner.ToWebActionInfo(user);
            // Every progress line emitted by the runner is titled with the start label.
            _runner.GetPlanStatus().ProgressLines.Subscribe(line => line.Title = startType);
            // When a full-backup switch was given, the engine gets the full flag and the
            // manual-true-full flag. For archive engines the debug log also records whether a
            // synthetic full is due.
            if (fullBackup)
            {
                var isr = _runner as ArchiveBackupEngine;
                if (isr != null)
                {
                    isr.SetReady(fullBackup);
                    ((BackupPlanRunner<ErrorReporter>)isr).ToWebActionInfo(manualTrueFullBackup);
                    if (!isr.IsSyntheticFullDue())
                    {
                        Logger.Debug(StringTable.LookupString934());
                    }
                    else
                    {
                        Logger.Debug(StringTable.LookupString935());
                    }
                }
                else
                {
                    (_runner as BackupEngineBase).SetReady(true);
                    ((BackupPlanRunner<ArchiveErrorContext>)(_runner as BackupEngineBase)).ToWebActionInfo(manualTrueFullBackup);
                    Logger.Debug(StringTable.LookupString934());
                }
            }
            // Every runner receives the restart-failed flag just before Run2.
            _runner.SetReady(restartFailed);

            bool result = _runner.Run2();
            // The finishing message with the product version is logged only when Run2 returns
            // normally.
            Logger.Info(StringTable.LookupString936(), EngineSettings.ProductName, FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);
            return result;
        }
        catch (Exception mainException)
        {
            // The event log report lists the arguments joined by commas, then the exception type
            // and message, then the stack trace. Any failure while reporting is swallowed by the
            // outer empty catch, so the console message and error log below still run.
            try
            {
                string lst = StringTable.LookupString937();
                var sb = new StringBuilder();
                sb.AppendFormat(lst, String.Join(",", args));
                sb.AppendLine();
                sb.AppendFormat(StringTable.LookupString915(), mainException.GetType(), mainException.Message);
                sb.AppendLine();
                sb.AppendFormat(StringTable.LookupString916(), mainException.StackTrace);
                sb.AppendLine();
                EventLog.WriteEntry(EngineSettings.GetEventlogSource(), sb.ToString(), EventLogEntryType.Error);
                // When a runner exists, the exception becomes a structured error through a fresh
                // ErrorCollector. Its error list and the main error are stored in the runner's
                // status, which is saved as Failed before notifications go out. A notification
                // failure only logs a warning.
                if (_runner != null)
                {
                    var ec = new ErrorCollector(null);
                    var error = new ErrorCreator(ec).CreateError(mainException, _plan);
                    _runner.GetPlanStatus().Error = error;
                    _runner.GetPlanStatus().Errors = ec.GetListCurrentErrors();

                    _runner.GetPlanStatus().Save(ExecutionStatus.Failed);

                    try
                    {
                        _runner.SendNotifications();
                    }
                    catch (Exception e)
                    {
                        Logger.Warn(StringTable.GetNotificationsFailedMessage(), e);
                    }
                }
            }
            catch
            {
            } // ignore
            Console.WriteLine(StringTable.LookupString938());
            Logger.Error(StringTable.LookupString939(), mainException);
            return false;
        }
        finally
        {
            // Runs after success, early returns and exceptions alike; FinishRunners does nothing
            // unless event saving is on, and a runner is disposed only if one was created.
            FinishRunners();
            if (_runner != null)
            {
                _runner.Dispose();
            }
        }
    }

    /// <summary>
    /// If event saving to file is enabled, this ends it and resolves the returned file path. If
    /// that file exists, it is moved through ArchivePathHelper. Any exception during this is
    /// ignored, so cleanup never replaces the run's own result or error.
    /// </summary>
    private void FinishRunners()
    {
        if (TordaFenLogger.SavingEventsToFileEnabled())
        {
            try
            {
                string fileToMove = PathHelper.GetFullPath(TordaFenLogger.EndSavingEventsToFile());
                if (ArchivePathHelper.Exists(PathHelper.GetFullPath(fileToMove)))
                {
                    ArchivePathHelper.Move(fileToMove, true);
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Logs the unhandled exception together with IsTerminating. A thrown object that is not an
    /// Exception is wrapped in a new Exception built from its ToString text, so the runner always
    /// receives an Exception.
    /// </summary>
    private void HandleUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        Exception ex;
        if (e.ExceptionObject is Exception)
        {
            Logger.Error(String.Format(StringTable.LookupString940(), e.IsTerminating), (Exception)e.ExceptionObject);
            ex = (Exception)e.ExceptionObject;
        }
        else
        {
            Logger.Error(StringTable.LookupString941(), e.ExceptionObject, e.IsTerminating);
            ex = new Exception(e.ExceptionObject.ToString());
        }
        if (_runner != null)
        {
            _runner.ToWebActionInfo(ex);
        }
    }

    /// <summary>
    /// Registered both with Application.ThreadException and through ThreadExceptionHook; it logs
    /// the exception and forwards it to the runner once one exists.
    /// </summary>
    private void HandleThreadException(object sender, ThreadExceptionEventArgs e)
    {
        Logger.Error(StringTable.LookupString942(), e.Exception);
        if (_runner != null)
        {
            _runner.ToWebActionInfo(e.Exception);
        }
    }
}
