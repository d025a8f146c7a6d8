/*
 * Runs a restore verification over disk entries that a subclass supplies, and mirrors each
 * intermediate and final result into the shared plan status and progress lines. Run records a size
 * baseline and sets a verifying description. It then builds a RestoreVerificationRunner whose item
 * callback keeps the latest result and reports it, and whose state-change handler updates the
 * progress lines. The subclass's Cleanup runs once the runner stops. Failures are logged and added
 * to the collected errors rather than rethrown, and the last seen result is then reported as
 * final, which adds a report record and saves the status.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.BackupService;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils.Report;

internal abstract class CopyOperation
{
    public VerificationResult CurrentResult { get; private set; }

    protected readonly PlanStatus Status;
    private readonly RestoreTestPlan RestoreTestPlan;
    private readonly Guid Id;
    protected readonly BaseConnection Connection;
    protected readonly CancelState2 Transport;
    protected readonly ErrorCreator Errors;
    private readonly string _planName;

    /// <summary>
    /// Baseline for UploadedFileSize: each report adds its RequiredSpace to this value, not to the
    /// current status value, so repeated reports do not accumulate. For example, a baseline of 1000
    /// and results needing 200 and then 300 give 1200 and then 1300.
    /// </summary>
    private long _fileSizeBeforeValidation;

    protected CopyOperation(string planName, PlanStatus status, RestoreTestPlan restoreTestPlan,
        Guid id, BaseConnection connection, CancelState2 transport)
    {
        _planName = planName;
        Status = status;
        RestoreTestPlan = restoreTestPlan;
        Id = id;
        Connection = connection;
        Transport = transport;

        // Errors created here reach Status through the collector, and GetErrorList reads them
        // back.
        Errors = new ErrorCreator(new ErrorCollector(Status));
        CurrentResult = new VerificationResult();
    }

    public ErrorList GetErrorList()
    {
        return Errors.GetErrors();
    }

    public void Run(bool final)
    {
        _fileSizeBeforeValidation = Status.UploadedFileSize;

        Logger.Write(StringTable.LookupString1054());

        // Starts empty, so if GetItems or the runner throws before any callback, the final report
        // still has a result to publish.
        var result = new VerificationResult();

        try
        {
            Status.Description = string.Format(StringTable.LookupStatusFormat(), ProgressLineFormat.Verifying);

            var items = GetItems();

            try
            {
                var runner = new RestoreVerificationRunner(items, RestoreTestPlan.CheckTime, RestoreTestPlan.FrameRate, Connection, Id,
                    GetLastRunTime(), RestoreTestPlan.InteractiveMode, RestoreTestPlan.TestVmSettings,
                    new ItemCallback(current =>
                    {
                        // Keeps the latest per-item result, so the final report after the try
                        // block uses it.
                        result = current;
                        ReportResult(current, false);
                    }),
                    new StateChangedHandler(completed => HandleCompletion(completed, final)),
                    DateTime.Now, Transport);

                runner.Run(_planName);
            }
            finally
            {
                // Runs whether the runner finishes or throws, before the outer catch logs the
                // exception.
                Cleanup();
            }
        }
        catch (Exception e)
        {
            Logger.Error(StringTable.LookupString1055(), e);

            // The exception is not rethrown, so Run still goes on to the final report.
            Errors.CreateError(e, PlanCleaner.CreateData(RestoreTestPlan.ID));
        }


        // This call sits outside the try, so an overflow in its checked sum escapes Run, while one
        // raised in a per-item callback is caught above.
        ReportResult(result, true);

        Logger.Write(StringTable.LookupString1056());
    }

    protected abstract List<DiskEntry> GetItems();

    protected abstract void Cleanup();

    protected abstract DateTime GetLastRunTime();

    /// <summary>
    /// When completed is true, it marks the secondary line as a successful result, adds a new
    /// report line, zeroes every ProgressLine3 count and sets a completed description. Otherwise it
    /// shows a preparing description and adds a fresh secondary info line.
    /// </summary>
    private void HandleCompletion(bool completed, bool final)
    {
        if (completed)
        {
            Status.ProgressLines.Set<InfoProgressLine>(ProgressLineIds.SecondaryId, line =>
            {
                line.Text = string.Format(StringTable.LookupString1059(), _planName);
                ((IProgressLine)line).Percentage = 100;
                ((IProgressLine)line).LineType = ProgressLineType.Result;
                ((IProgressLine)line).LineStatus = ProgressLineStatus.Success;
            });
            Status.ProgressLines.Add(new ProgressLineReport(final, _planName));
            Status.ProgressLines.Update((ProgressLine3 line) => line.Count = 0);
            Status.Description = string.Format(StringTable.LookupString1058(), ProgressLineFormat.Completed, _planName);
            return;
        }

        Status.Description = string.Format(StringTable.LookupStatusFormat(), ProgressLineFormat.Preparing);
        Status.ProgressLines.Add(new InfoProgressLine(ProgressLineKeys.Secondary));
    }

    protected virtual void ReportResult(VerificationResult result, bool final = false)
    {
        // The checked addition throws OverflowException instead of wrapping.
        Status.UploadedFileSize = checked(_fileSizeBeforeValidation + result.RequiredSpace);
        Status.Picture = result.Thumbnail;
        Status.PicturePath = result.ErrorMessage;
        Status.LastPictureId = result.IterationCount;
        Status.ThumbnailArchive = result.ArchivePath;

        Status.ProgressLines.Set<ProgressLineReport>(ProgressLineIds.PrimaryId, progress =>
        {
            progress.Info = result.Location;
            progress.Thumbnails = result.ArchivePath;

            // Only the final report turns the primary line into a result, which shows Failed for
            // any status other than Success.
            if (final)
            {
                ((IProgressLine)progress).Percentage = 100;
                ((IProgressLine)progress).LineType = ProgressLineType.Result;
                ((IProgressLine)progress).LineStatus = result.Status == RestoreVerification.RunStatusEnum.Success
                    ? ProgressLineStatus.Success
                    : ProgressLineStatus.Failed;
            }
        });

        if (final)
        {
            // Count takes the numeric value of the run status enum.
            Status.ProgressLines.Update((ProgressLine3 line) => line.Count = (int)result.Status);

            ReportWriter2.Add(new Record(Connection, result.Name, OperationTypes.Verification, StringTable.LookupString1057(), 0L, Id, DateTime.UtcNow, 0)
            {
                ThumbnailArchive = result.ArchivePath,
                Result = result.Status == RestoreVerification.RunStatusEnum.Success ? EnumResult.Success : EnumResult.Failed
            });

            // Saves the status, then blocks the calling thread for two seconds.
            Status.SaveAlways(false);
            Thread.Sleep(TimeSpan.FromSeconds(2));
        }

        // CurrentResult is updated last, after any final record and save.
        CurrentResult = result;
    }
}
