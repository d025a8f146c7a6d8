/*
 * Runs an archive-format backup. The constructor registers a copy progress line shown as a
 * counter, and CreateEngine builds a file enumerator, then an archive writer that reads from it,
 * configures the writer from the plan settings and returns it as the engine. The progress
 * callbacks defer to the base and then copy the uploaded-file count onto the progress line.
 */
using System;
using TorbeRo.Backup.BackupService.Engines.Archives;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Base.StreamImpl;

internal class ArchiveBackupJob : BackupTask
{
    private ArchiveWriter archiveWriter;
    private BackupFileSource fileSource;

    #region [ Constructors ]

    public ArchiveBackupJob()
    {
    }

    public ArchiveBackupJob(TorbeRo.Backup.Engine.Plan.Plan plan)
        : base(plan)
    {
        planStatus.ProgressLines.Add<CopyProgressLine>(
            ProgressLineIds.Copy,
            x => ((IProgressLine)x).Format = ProgressLineFormat.Counter);
    }

    #endregion

    #region [ Method ]
    protected override BackupHistory CreateEngine(bool isTest)
    {
        // Any phase other than Incremental counts as full, and the enumerator and the writer
        // receive the same flag.
        bool isFull = SendPlanStarted() != BackupPhases.Incremental;

        // The file source is created first because the writer is handed it as its input.
        fileSource = new FileEnumerator((IBackupFileSettings)GetPendingBytes(), ((ArchiveBackupEngine)this).GetInstanceMutex(), Plan2.ID, isFull, isTest,
            (ICancelable)cancelState);

        archiveWriter = ArchiveWriter.Create((IBackupFileSettings)GetPendingBytes(), BackupJob, fileSource, Plan().ID, isFull,
            (ICancelable)cancelState, ((ArchiveErrorContext)GetBackupSettings2()).GetErrorSink(), GetPlanStatus(), null);
        // NTFS permissions are backed up only when enabled and the plan is not simple.
        archiveWriter.SetBackupNtfsPermissions(GetPendingBytes().BackupNTFSPermissions && !GetPendingBytes().IsSimple);
        // Deleted data is kept in the cloud only when the plan both asks for it and allows it.
        archiveWriter.SetKeepDeletedInCloud(GetPendingBytes().SaveDeletedDataInCloud && GetPendingBytes().SaveDeletedDataAllowed);
        archiveWriter.SetDeletedDataAllowed(GetPendingBytes().SaveDeletedDataAllowed);
        archiveWriter.SetSettings(((ArchiveBackupEngine)this).GetPendingBytes().GetSettings());
        archiveWriter.SetBackupEfsFilesAsIs(GetPendingBytes().BackupEfsFilesAsIs);

        return archiveWriter;
    }

    protected override void OnBackupFailed(Exception e)
    {
        if (((BasePlan)GetPendingBytes()).IsArchive)
            ((BackupPlanRunner<ErrorReporter>)this).GetPendingBytes().Report(e);
    }

    protected override void ProcessItem(BackupOperation operation, bool inBackupProcess = false)
    {
        // The caller's flag is ignored and true is always passed.
        base.ProcessItem(operation, true);
    }

    public override void RenderArchiveProgress(ArchiveProgressData archiveProgress)
    {
        base.RenderArchiveProgress(archiveProgress);
        planStatus.ProgressLines.Update<ProgressLine3>(r => r.UploadFileNumber = ((CopyStatus)planStatus).UploadedFileCount);
    }

    public override void RenderFallbackProgress(ArchiveProgressData archiveProgress)
    {
        base.RenderFallbackProgress(archiveProgress);
        planStatus.ProgressLines.Update<ProgressLine3>(
            r => r.UploadFileNumber = ((CopyStatus)planStatus).UploadedFileCount);
    }

    protected override void ResolveErrors()
    {
        base.ResolveErrors();

        // The informational entry is added only when nothing was scanned and no current errors
        // exist, so a failed run does not also report an empty upload.
        if (GetPlanStatus().ScannedFileCount == 0 && GetErrorCollector().GetListCurrentErrors().Count == 0)
        {
            GetErrorCollector().AddError(TorbeRo.Backup.Engine.Status.Error.General.NothingUploadedInfo.GetInstance());
        }
    }

    #endregion
}
