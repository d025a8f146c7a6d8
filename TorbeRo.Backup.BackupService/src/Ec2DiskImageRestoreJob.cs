/*
 * Runs a disk-image restore on a remote instance and polls it until the instance finishes.
 * RunBackup reuses the stored remote execution params if their instance still exists, and
 * otherwise creates new ones. It persists the params to the plan and waits through
 * WaitForRemoteInstance. It then deletes the stored params and acts on the WaitResult.
 * WaitForRemoteInstance calls CheckStatus on each pass; CheckStatus copies the remote status into
 * `restorePlan.Status` and reports whether the remote side still runs. A cancel, or too many
 * consecutive checks that find no instance, ends the wait early. Email and SMTP notifications are
 * no-ops.
 */
using System;
using System.Reflection;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.DiskImage.RemoteRestore;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils.Report;

internal class Ec2DiskImageRestoreJob : RestoreRunner
{
	/// <summary>
	/// Outcome of WaitForRemoteInstance, which RunBackup maps to a report, a cancellation or a
	/// fatal error.
	/// </summary>
	[Obfuscation]
	protected internal enum WaitResult
	{
		Done = 0,
		Cancelled = 1,
		RemoteInstanceTerminated = 2
	}

	/// <summary>
	/// The limit is on consecutive missed checks: the 21st miss in a row ends the wait as
	/// RemoteInstanceTerminated.
	/// </summary>
	private const int SshRetryCount = 20;
	private readonly RestoreDiskImagePlanBase restorePlan;

	public Ec2DiskImageRestoreJob(RestoreDiskImagePlanBase plan)
		: base(plan)
	{
		// Feature usage is tracked only when either plan type targets EC2.
		if (plan as RestoreDiskImagePlan != null && ((RestoreDiskImagePlan)plan).IsRestoreToEC2() ||
			plan as RestoreVirtualMachinesToCloudPlan != null && ((RestoreVirtualMachinesToCloudPlan)plan).IsRestoreToEC2())
		{
			FeatureUsageTracker.Track(StatisticsFeature.DiskImageAmazonRestore);
		}
		restorePlan = plan;
	}

	protected override void RunBackup()
	{
		try
		{
			PerformChecks();

			string endpointMessage = string.Format(StringTable.GetString374(), EngineSettings.MBSEndpointBase);
			Logger.Info(StringTable.GetString375(), endpointMessage);

			var service = RemoteSessionFactory.Create((RestoreDiskImagePlanBase)Plan(), new CancelableRemoteSessionOptions(cancelState));

			// Params stored by an earlier run are read back here. If they are absent, or their
			// instance no longer exists, fresh params are created.
			var remoteExecParams = RemoteExecParams.GetRemoteExecuteParams(Plan());

			if (remoteExecParams == null || !service.DoesInstanceExist(remoteExecParams))
			{
				remoteExecParams = service.CreateRemoteExecuteParams();
			}

			// The params are stored before waiting. They are deleted after the wait and in both
			// catch blocks below, so they remain only when RunBackup exits without reaching any of
			// these deletions.
			remoteExecParams.SaveRemoteExecuteParams(Plan());

			var waitResult = WaitForRemoteInstance(service, remoteExecParams);

			RemoteExecParams.DeleteRemoteExecParams(Plan());

			// This one-minute pause happens for every result, including a cancel, before the
			// result is acted on.
			Thread.Sleep(TimeSpan.FromMinutes(1));
			if (waitResult == WaitResult.Cancelled)
			{
				// On cancel the service side's params are removed too. The thrown exception is
				// caught below, which marks the plan Cancelled instead of failing it.
				service.DeleteRemoteExecuteParams(remoteExecParams);
				throw new OperationCanceledException();
			}

			if (waitResult == WaitResult.RemoteInstanceTerminated)
			{
				throw new DiskImageFatalException(string.Format(StringTable.GetString382(), remoteExecParams.InstanceId));
			}

			// Plan().Status is set by CheckStatus from the remote status, so the report uses the
			// remote side's description, size and elapsed time.
			if (waitResult == WaitResult.Done && Plan().Status != null)
			{
				service.SendCleanupMessage(remoteExecParams);
				ReportWriter2.AddReportRecord(new Record(Connection(), Plan().Status.Description, OperationTypes.FILE_COPY, StringTable.GetStatusText(), Plan().Status.UploadedFileSize, Plan().ID, DateTime.UtcNow, (int)Plan().Status.ElapsedTime.TotalSeconds));
			}
		}
		catch (OperationCanceledException ex)
		{
			Logger.Warn(ex);
			GetPlanStatus().Mode = ExecutionStatus.Cancelled;
			RemoteExecParams.DeleteRemoteExecParams(Plan());
		}
		catch (Exception ex)
		{
			Logger.Error(ex);
			RemoteExecParams.DeleteRemoteExecParams(Plan());
			throw;
		}
	}

	private void PerformChecks()
	{
		if (string.IsNullOrEmpty(restorePlan.RemoteRestorePrefix))
		{
			throw new DiskImageFatalException(StringTable.GetString669());
		}
	}

	/// <summary>
	/// `waitRemote` starts true and keeps its last value when CheckStatus throws, so a failed
	/// status call simply leads to another pass. The loop ends only when CheckStatus reports the
	/// remote side not running, on cancel, or on terminate.
	/// </summary>
	protected WaitResult WaitForRemoteInstance(RemoteSession restoreService, RemoteExecParams executeParams)
	{
		bool waitRemote = true;
		uint restoreNotPrepared = 0;
		do
		{
			try
			{
				waitRemote = CheckStatus(restoreService, executeParams);
				if (cancelState != null && ((CancelState)cancelState).Cancelled)
				{
					restoreService.StopRemoteExecution(executeParams);
					return WaitResult.Cancelled;
				}
			}
			catch (Exception ex)
			{
				Logger.Error(StringTable.GetString383(), ex);
			}

			if (waitRemote)
			{
				if (!restoreService.DoesInstanceExist(executeParams))
				{
					restoreNotPrepared++;

					if (restoreNotPrepared > SshRetryCount)
					{
						return WaitResult.RemoteInstanceTerminated;
					}

					Logger.Warn(StringTable.GetString670(), restoreNotPrepared, SshRetryCount);
				}
				else
				{
					// Any successful instance check resets the count. For example, 15 misses
					// followed by one hit start the count again from zero.
					restoreNotPrepared = 0;
				}

				// The sleep length comes from the service and is given in seconds.
				Thread.Sleep(TimeSpan.FromSeconds(restoreService.GetListenerSleepInterval()));
			}

			// Cancellation is checked again after the sleep, so a cancel during the sleep takes
			// effect without another status call, and the remote side is stopped on this path
			// too.
			if (cancelState != null && ((CancelState)cancelState).Cancelled)
			{
				try
				{
					restoreService.StopRemoteExecution(executeParams);
				}
				catch (Exception ex)
				{
					Logger.Error(StringTable.GetString383(), ex);
				}
				return WaitResult.Cancelled;
			}
		}
		while (waitRemote);

		return WaitResult.Done;
	}

	/// <summary>
	/// Returns the remote status's IsRunning flag. A null status counts as still running and marks
	/// the local plan Running.
	/// </summary>
	private bool CheckStatus(RemoteSession service, RemoteExecParams execParams)
	{
		bool res = true;
		var planStatus = service.GetStatus(execParams);
		if (planStatus != null)
		{
			Logger.Info(StringTable.GetString384(),
						new object[]
						{
							planStatus.Mode,
							planStatus.Description,
							planStatus.Speed,
							planStatus.BytesSent
						});

			if (planStatus.Error != null)
			{
				Logger.Info(StringTable.GetString385(), new object[] { planStatus.Error.GetDescription() });
			}

			planStatus.NoRecalcSpeedOnUpdate = true;
			planStatus.PlanID = restorePlan.ID;
			if (string.IsNullOrEmpty(planStatus.PlanFolder))
			{
				planStatus.PlanFolder = StringTable.GetString386();
			}

			// The remote CreateRecoveryMedia mode is shown locally as Running.
			if (planStatus.Mode == ExecutionStatus.CreateRecoveryMedia)
			{
				planStatus.Mode = ExecutionStatus.Running;
			}

			// The whole plan status is replaced by the remote object, which RunBackup later reads
			// for the report record.
			restorePlan.Status = planStatus;
			ToWebActionInfo(planStatus);
			GetPlanStatus().SaveAlways(false);
			res = planStatus.IsRunning;
		}
		else
		{
			GetPlanStatus().Mode = ExecutionStatus.Running;
			GetPlanStatus().Description = StringTable.GetString387();
			GetPlanStatus().SaveAlways(false);
			Logger.Info(StringTable.GetString671());
		}

		return res;
	}

	protected new virtual int GetPendingBytes()
	{
		return 30;
	}

	protected override void SendEmailNotification()
	{
	}

	protected override void SendSmtpNotification()
	{
	}

	protected override string GetEventLogMessage()
	{
		// The report is built from the plan and the current plan status.
		return DiskImageRestoreOperation.BuildReport(Plan(), GetPlanStatus(), Name());
	}
}
