/// <summary>
/// Backs up Hyper-V virtual machines for one plan. RunBackup leads to RunPlan, and
/// BackupVirtualMachines sets up upload settings, history and storage, then loops: it opens a fresh
/// connection, takes the next VM from FindNextVm and hands it to BackupSingleVm in the base class.
/// The per-VM work sits in the BackupVm override. It uses either a VSS snapshot of the VM's volumes
/// or a production checkpoint, and both paths list files, drop exclusions, stream the rest into the
/// pending-bytes history and flush before marking the VM complete. The vmImporter field is replaced
/// at the start of each per-VM path, and each path owns a list of opened streams that its finally
/// block disposes. Small nested classes carry the state captured by predicates and event handlers
/// passed to list and LINQ calls.
/// </summary>
internal class HyperVPlanRunner : VirtualMachineBackupBase {
    /// <summary>
    /// Replaced for every VM by BackupWithVss and BackupWithCheckpoint. CreateSnapshotResult reads
    /// it, so it must be assigned before that method is called.
    /// </summary>
    private HyperVVmImporter vmImporter;

    /// <summary>
    /// Casts the base Plan() to the Hyper-V plan type through object. If Plan() returns a non-null
    /// object of another type, the cast throws InvalidCastException.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    private TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesHyperVPlan GetHyperVPlan() {
        return (TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesHyperVPlan)(object)Plan();
    }

    /// <summary>
    /// Passes the Hyper-V plan and a new BackupStorageClient to the base class. Nothing else is set
    /// up here, so vmImporter stays null until a per-VM backup starts.
    /// </summary>
    public HyperVPlanRunner(TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesHyperVPlan plan)
        : base(plan, new BackupStorageClient()) {
            return;
    }

    /// <summary>
    /// Each VM gets its own HyperVBackupSession, bound to the Hyper-V plan, the VM name and the
    /// runner's shared cancelState. BackupWithVss and BackupWithCheckpoint later cast the session
    /// they receive back to HyperVBackupSession.
    /// </summary>
    protected override VmBackupTask CreateVmBackup(BackupFile vm) {
        return new HyperVBackupSession(this.GetHyperVPlan(), vm.GetName(), cancelState);
    }

    protected override TorbeRo.Client.SG.MBS.BackupObjectTypes GetBackupObjectType() {
        return TorbeRo.Client.SG.MBS.BackupObjectTypes.HyperV;
    }

    /// <summary>
    /// Uploads one file read from the VSS snapshot. A path present in excludedFiles is skipped,
    /// where equal means the whole string ignoring case under the current culture. Otherwise the
    /// file is opened for shared read, its raw stream is registered in openStreams for the caller
    /// to dispose, and a CountingStream wrapper is added to the pending-bytes history. A file that
    /// cannot be opened is logged and skipped, so the VM carries on without it; a failure inside
    /// AddFile closes the stream and propagates.
    /// </summary>
    private void UploadFile(string filePath, HyperVVmHost vm, HyperVBackupSession session, System.Collections.Generic.List<string> excludedFiles, System.Collections.Generic.List<System.IO.Stream> openStreams) {
        HyperVPlanRunner.PathMatcher matcher;
        matcher = new HyperVPlanRunner.PathMatcher();
        matcher.FilePath = filePath;
        // The matcher object exists so the predicate passed to List.Exists can see FilePath; one
        // match anywhere in the list is enough to skip the file.
        if (excludedFiles.Exists(new System.Predicate<string>(matcher.MatchesPath))) {
            global::Logger.Debug(string.Format(App.Strings.StringTable.GetString691(), (object)matcher.FilePath));
        }
        else {
            global::Logger.Info(App.Strings.StringTable.GetString692(), (object)((BackupFile)vm).GetName(), (object)matcher.FilePath);
            System.IO.Stream stream;
            try {
                // FileShare.ReadWrite allows the open to succeed while other processes still hold
                // the file open for writing.
                stream = new LocalFileStream(matcher.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite, false);
                if (stream == null) {
                    global::Logger.Info(App.Strings.StringTable.GetString693(), (object)matcher.FilePath);
                    return;
                }
            } catch (System.Exception) {
                // Any exception while opening ends the work for this file only. It is swallowed,
                // and the loop in BackupWithVss moves on to the next file.
                global::Logger.Info(App.Strings.StringTable.GetString694(), (object)matcher.FilePath);
                return;
            }
            // The raw stream, not the CountingStream wrapper, is the one added to openStreams.
            // Adding it before any later step can throw means it is still disposed in
            // BackupWithVss's finally block.
            openStreams.Add(stream);
            stream = new CountingStream(stream);
            BackupItemWithPath item;
            // Leading backslashes are trimmed before BuildFilePath, so a relative path such as
            // \dir\f is passed on as dir\f under the plan host and the VM name.
            string relativePath = FileNameHelper.GetRelativePath(matcher.FilePath);
            string remotePath = BackupPathParser.BuildFilePath(true, ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, StorageType.HyperV, ((BackupFile)vm).GetName(), relativePath.TrimStart(new char[] {
                '\\'
            }));
            try {
                // The length is read from the stream at this point. The date comes from the
                // session's backup data, so every file of one VM is added with the same creation
                // timestamp.
                item = ((BackupHistory)((BackupEngineBase)this).GetPendingBytes()).AddFile(stream, remotePath, PathHelper.GetFileName(matcher.FilePath), ((TorbeRo.Backup.Engine.PlanHistory.BaseBackupData)((VmBackupTask)session).BackupData()).CreateDateUTC, stream.Length, TorbeRo.Backup.Engine.BackupBrowser.QueueCreator.FileType.File, new BackupFlags(false, true), (string)null);
            } catch {
                // The wrapper is closed before rethrowing. The exception reaches BackupWithVss's
                // catch blocks, which cancel pending uploads if needed and fail the VM.
                stream.Close();
                throw;
            }
            // A null item from AddFile is only logged. Nothing is recorded as restorable and the
            // VM's processed total is left unchanged.
            if ((object)item != null) {
                // Registers the item as restorable for this session and adds its size to the VM's
                // processed total in the run summary.
                base.RecordRestorableFile(item, remotePath, (VmBackupTask)session);
                summary.AddProcessed((BackupFile)vm, ((BackupOperation)item).GetSize());
                base.GetPlanStatus();
            } else
                global::Logger.Info(App.Strings.StringTable.GetString695(), (object)remotePath, (object)matcher.FilePath);
        }
    }

    /// <summary>
    /// Backs up one VM by taking a VSS snapshot of every volume holding its files and reading the
    /// files from that snapshot rather than from their live paths. Order matters. The VSS provider
    /// is set and the progress handlers are attached before CreateSnapshot. The exclude list is
    /// built after the snapshot exists, because it reads config files through snapshot paths. The
    /// history is begun before any AddFile, and it is flushed and waited on before success is
    /// declared. The finally block disposes opened streams and releases the snapshot on success,
    /// failure or abort.
    /// </summary>
    private void BackupWithVss(IBackupTask task, BackupFile vm, VmBackupTask backup) {
        HyperVPlanRunner.StatusReporter reporter;
        reporter = new HyperVPlanRunner.StatusReporter();
        reporter.Owner = this;
        System.DateTime startTime;
        startTime = System.DateTime.UtcNow;
        // The storage client used for all snapshot work comes from GetErrorTracker(). It is stored
        // on the reporter because the progress handlers and GetRemoteFile must use this same
        // instance.
        reporter.Storage = (BackupStorageClient)(object)((BackupEngine)this).GetErrorTracker();
        // A new importer for this task. CreateSnapshotResult, called just below, depends on it.
        vmImporter = new HyperVVmImporter((BackupJob)(object)task, false);
        ((BackupTaskContext)reporter.Storage).SetProvider(this.GetHyperVPlan().VSSProviderID);
        System.Collections.Generic.List<System.IO.Stream> openStreams;
        openStreams = new System.Collections.Generic.List<System.IO.Stream>();
        try {
            HyperVBackupSession session;
            session = (HyperVBackupSession)(object)backup;
            HyperVVmHost host;
            host = (HyperVVmHost)(object)vm;
            SnapshotResult snapshot;
            // The result is built from the VM's disk files before the VSS snapshot is taken. Its
            // snapshot config may be null, in which case a replacement is built after the upload
            // loop.
            snapshot = this.CreateSnapshotResult(host, (BackupJob)(object)task);
            // After Prepare, the history is begun and two handlers are attached. StatusReporter
            // then writes the storage client's snapshot progress into the plan status as
            // CreatingSnapshot and sets it back to Running on completion.
            snapshot.Prepare();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Begin();
            ((BackupTaskContext)reporter.Storage).AddProgressHandler(new System.EventHandler<StatusEventArgs>(reporter.OnProgress));
            ((BackupTaskContext)reporter.Storage).AddCompletedHandler(new System.EventHandler<StatusEventArgs>(reporter.OnComplete));
            this.ThrowIfInterrupted();
            System.Collections.Generic.List<string> files;
            // GetVmPaths lists the VM's paths and GetVolumes reduces them to the volumes to
            // snapshot. A VM whose files sit on two volumes therefore yields one snapshot set
            // covering both.
            files = reporter.Storage.GetVmPaths(host);
            System.Collections.Generic.HashSet<string> volumes;
            volumes = reporter.Storage.GetVolumes(files);
            System.Collections.Generic.List<IBackupItem> items;
            items = new System.Collections.Generic.List<IBackupItem>();
            // One backup item, identified by the VM's id, is included in the snapshot. The same
            // list is marked processed after a successful upload.
            items.Add(new BackupItem(host.GetId()));
            ((BackupTaskContext)reporter.Storage).CreateSnapshot(volumes, items, BackupPriority.High, cancelState);
            // The file list is fetched again once the snapshot exists. This second list, not the
            // path list used to pick volumes, drives the exclusions, the deletion pass and the
            // uploads.
            files = reporter.Storage.GetVmFiles(host);
            System.Collections.Generic.List<string> excludedFiles;
            // The exclusions are snapshot paths, and UploadFile compares them against the snapshot
            // paths it is given.
            excludedFiles = this.BuildExcludeList(vm, files, reporter.Storage, snapshot);
            // A fixed 20480 bytes is added to the VM's size total before any file is read. The
            // plan status is then refreshed through base.GetPlanStatus().
            summary.AddSize((BackupFile)host, 20480L);
            base.GetPlanStatus();
            // The deletion pass over the VM's remote file names runs only when GetRunContext() is
            // false, and always before any upload starts.
            if (!GetRunContext())
                this.QueueSnapshotFilesForDeletion(files, ((BackupFile)host).GetName(), reporter.Storage);
            System.Collections.Generic.List<string>.Enumerator fileEnumerator;
            fileEnumerator = files.GetEnumerator();
            try {
                while (fileEnumerator.MoveNext()) {
                    string file = fileEnumerator.Current;
                    this.ThrowIfInterrupted();
                    string snapshotPath;
                    // Each listed file is translated to its path inside the VSS snapshot, and only
                    // that path is read.
                    snapshotPath = ((BackupTaskContext)reporter.Storage).GetSnapshotPath(file, cancelState);
                    // A folder is expanded one level with ArchivePathHelper.GetFiles, and each
                    // child is uploaded; deeper levels are not walked here. A plain file is
                    // uploaded directly.
                    if (ArchivePathHelper.IsFolder(snapshotPath)) {
                        PathHelper.GetFileName(snapshotPath);
                        System.Collections.Generic.List<string>.Enumerator childEnumerator;
                        childEnumerator = ArchivePathHelper.GetFiles(snapshotPath).GetEnumerator();
                        try {
                            while (childEnumerator.MoveNext()) {
                                string childFile = childEnumerator.Current;
                                this.UploadFile(childFile, host, session, excludedFiles, openStreams);
                            }
                        } finally {
                            childEnumerator.Dispose();
                        }
                    } else
                        this.UploadFile(snapshotPath, host, session, excludedFiles, openStreams);
                }
            } finally {
                fileEnumerator.Dispose();
            }
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
            // When CreateSnapshotResult produced no snapshot config, a new result is built. Its
            // input is the snapshot paths of the VM's disk files only, taken through
            // StatusReporter.GetRemoteFile and the cached IsDiskFile filter.
            if ((object)snapshot.GetSnapshotConfig() == null)
                snapshot = new SnapshotResult((ISnapshotSource)(object)(new SnapshotFileList(System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Where<string>(System.Linq.Enumerable.Select<string, string>(files, new System.Func<string, string>(reporter.GetRemoteFile)), HyperVPlanRunner.DelegateCache.PassThroughFilter ?? (HyperVPlanRunner.DelegateCache.PassThroughFilter = new System.Func<string, bool>(HyperVPlanRunner.DelegateCache.Instance.IsDiskFile)))))), host.GetId(), (string)null, ((BackupJob)(object)task).GetServerName());
            // Stores the snapshot tree, which may be null, on the session before the uploads are
            // flushed.
            session.SetSnapshots(snapshot.GetSnapshotConfig());
            this.ThrowIfInterrupted();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Wait();
            // Flush and Wait complete the queued uploads. An error held by the history is
            // rethrown, so the catch blocks cancel and fail the VM instead of marking it complete.
            if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError() != null)
                throw ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError();
            this.ThrowIfInterrupted();
            // The VM-level file is uploaded, and the snapshotted items marked processed, only when
            // the plan status counts at least one uploaded file. The folder path is built from the
            // plan host and the session's machine name.
            if (((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).UploadedFileCount > 0) {
                base.UploadVmFile((VmBackupTask)(object)session, BackupPathParser.BuildFolderPath(true, ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, StorageType.HyperV, ((VmBackupTask)(object)session).BackupData().MachineName));
                System.Collections.Generic.List<IBackupItem>.Enumerator itemEnumerator;
                itemEnumerator = items.GetEnumerator();
                try {
                    while (itemEnumerator.MoveNext()) {
                        // Each snapshotted item is marked processed together with the session's
                        // AllFilesPending() result.
                        IBackupItem item = itemEnumerator.Current;
                        ((BackupEngine)this).GetErrorTracker().MarkProcessed(item, (bool)session.AllFilesPending());
                    }
                } finally {
                    itemEnumerator.Dispose();
                }
            }
            // EnsureMinimumDuration is skipped when every file of the session is still pending.
            // Otherwise it is given the start time taken on entry and the runner's cancel state.
            if (!session.AllFilesPending())
                ElapsedTimeHelper.EnsureMinimumDuration(startTime, cancelState);
            // The VM is marked complete in the run summary only after the uploads were flushed
            // without a history error.
            summary.GetItems()[((BackupFile)host).GetName()].IsCompleted = true;
            base.GetPlanStatus();
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
            return;
        } catch (BackupAbortException abortException) {
            // On an abort, the VM name and exception are logged, outstanding uploads are cancelled
            // and the abort is rethrown to the caller.
            global::Logger.Error((object)string.Format(App.Strings.StringTable.GetString696(), (object)vm.GetName()), (System.Exception)abortException);
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Cancel();
            throw;
        } catch (System.Exception exception) {
            // For any other failure, EnsureMinimumDuration runs unless the exception is an
            // OperationCanceledException. Pending uploads are cancelled only if the history itself
            // holds an error, and the exception always propagates.
            if (!(exception is System.OperationCanceledException))
                ElapsedTimeHelper.EnsureMinimumDuration(startTime, cancelState);
            if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError() != null)
                ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Cancel();
            throw;
        } finally {
            global::Logger.Warning(App.Strings.StringTable.GetString697(), (object[])(new object[] {
            }));
            // Disposes every raw stream registered by UploadFile. The snapshot is released only
            // afterwards, so no stream from this VM is still reading from it.
            System.Collections.Generic.List<System.IO.Stream>.Enumerator streamEnumerator = openStreams.GetEnumerator();
            try {
                while (streamEnumerator.MoveNext()) {
                    System.IO.Stream openStream = streamEnumerator.Current;
                    openStream.Dispose();
                }
            } finally {
                ((System.IDisposable)streamEnumerator).Dispose();
            }
            ((BackupEngineBase)this).ToWebActionInfo(cancelState);
            ((BackupTaskContext)reporter.Storage).ReleaseSnapshot();
        }
    }

    /// <summary>
    /// Formats a table string together with the plan ID. The name depends only on the plan, so
    /// every run of the same plan produces the same name, which lets RemoveCheckpoints find earlier
    /// checkpoints by name.
    /// </summary>
    private string GetCheckpointName() {
        return string.Format(App.Strings.StringTable.GetCheckpointNameFormat(), (object)App.Strings.StringTable.GetString698(), (object)Plan().ID);
    }

    /// <summary>
    /// Backs up one VM through a Hyper-V checkpoint of the given type. It removes checkpoints
    /// carrying this plan's name, creates a new one, and lists the VM's files plus its resolved
    /// config files. It then excludes the plan's exclusions and the checkpoint's own files, uploads
    /// the rest, attaches the snapshot tree and waits for the uploads. The finally block disposes
    /// streams, cleans up the importer, releases the task context's snapshot and deletes the
    /// checkpoint, then polls until the VM is no longer busy.
    /// </summary>
    private void BackupWithCheckpoint(IBackupTask task, BackupFile vm, VmBackupTask backup, TorbeRo.Backup.Engine.Plan.VM.BackupSnapshotType snapshotType) {
        System.DateTime startTime;
        startTime = System.DateTime.UtcNow;
        vmImporter = new HyperVVmImporter((BackupJob)(object)task, false);
        HyperVBackupSession session;
        session = (HyperVBackupSession)(object)backup;
        HyperVVmHost host;
        host = (HyperVVmHost)(object)vm;
        session.SetSnapshotType(snapshotType);
        // Stays null until CreateCheckpoint returns. The finally block uses that to choose between
        // deleting this checkpoint object and removing checkpoints by name.
        System.Management.ManagementObject checkpoint = null;
        System.Collections.Generic.List<System.IO.Stream> openStreams;
        openStreams = new System.Collections.Generic.List<System.IO.Stream>();
        System.Collections.Generic.List<string> files;
        // These lists start empty so the finally block can enumerate them even when the try block
        // fails before filling them.
        files = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> checkpointFiles;
        checkpointFiles = new System.Collections.Generic.List<string>();
        string hostName;
        hostName = ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host;
        BackupTaskContext taskContext;
        // Asked for the snapshot paths of running-state disk files during the loop; its snapshot
        // is released in the finally block.
        taskContext = new BackupTaskContext();
        try {
            global::Logger.Info(App.Strings.StringTable.GetString699(), new object[] {
                ((BackupFile)host).GetName(),
                host.GetStatus()
            });
            global::Logger.Debug(((BackupFile)host).GetDetails());
            BackupCancelState jobCancelState;
            // Combines the job with the runner's cancel state so the checkpoint calls can be
            // interrupted.
            jobCancelState = new BackupCancelState(task as BackupJob, cancelState);
            bool hasPassThroughDisks;
            hasPassThroughDisks = ((BackupJob)(object)task).HasPassThroughDisks(host);
            // Pass-through disks do not stop the backup. An error is recorded against the plan, a
            // warning is logged, and the flag is passed on to CreateCheckpoint.
            if (hasPassThroughDisks) {
                ((BackupEngine)this).GetErrorCreator().CreateError((System.Exception)new TorbeRo.Backup.Engine.Exceptions.PassThroughDisksDetectedException(((BackupFile)host).GetName()), Plan());
                global::Logger.Warning(App.Strings.StringTable.GetString700(), (object)((BackupFile)host).GetName());
            }
            // An existing checkpoint is only logged as an error. The next call removes checkpoints
            // named for this plan before a new one is created.
            if (vmImporter.HasExistingCheckpoint(host))
                global::Logger.Error(App.Strings.StringTable.GetString701(), (object)((BackupFile)host).GetName());
            vmImporter.RemoveCheckpoints(host, jobCancelState, this.GetCheckpointName());
            // The callback passed here ignores its argument. The returned checkpoint object is
            // kept so the finally block can delete it.
            checkpoint = vmImporter.CreateCheckpoint(host, jobCancelState, hasPassThroughDisks, HyperVPlanRunner.DelegateCache.LogAction ?? (HyperVPlanRunner.DelegateCache.LogAction = new System.Action<string>(HyperVPlanRunner.DelegateCache.Instance.IgnoreName)), this.GetCheckpointName());
            SnapshotResult snapshot;
            // Built only after the checkpoint has been created, from the VM's disk files as
            // vmImporter lists them at this point.
            snapshot = this.CreateSnapshotResult(host, task as BackupJob);
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Begin();
            this.ThrowIfInterrupted();
            // The upload list is the VM's files plus its config files, after ResolveConfigFiles
            // has run. AddRange does not remove entries that appear in both.
            files = vmImporter.GetVmFiles(host);
            System.Collections.Generic.HashSet<string> configFiles;
            configFiles = vmImporter.GetConfigFiles(host);
            vmImporter.ResolveConfigFiles(configFiles, host);
            files.AddRange(configFiles);
            global::Logger.Info(App.Strings.StringTable.GetString702(), (object)string.Join(App.Strings.StringTable.GetString703(), files));
            System.Collections.Generic.List<string> excludedFiles;
            // The plan's exclusions for this VM and the checkpoint's files are merged into one
            // list. Entries equal to a listed checkpoint file are therefore skipped like any other
            // exclusion.
            excludedFiles = snapshot.GetExcludedFiles(((BackupFile)host).GetName(), host.GetId(), files, this.GetHyperVPlan(), false);
            checkpointFiles = snapshot.GetCheckpointFiles(host.GetId(), files, false);
            excludedFiles.AddRange(checkpointFiles);
            System.Collections.Generic.List<string> runningStateFiles = null;
            // Running-state files are collected only for a running VM. For any other power state
            // the list stays null, and every file is read from its live path.
            if (((BackupFile)host).GetPowerState() == TorbeRo.Backup.Engine.VM.VMPowerStates.Running)
                runningStateFiles = snapshot.GetRunningStateFiles(host.GetId(), files);
            snapshot.Prepare();
            summary.AddSize((BackupFile)host, 20480L);
            base.GetPlanStatus();
            // When GetRunContext() is false, the deletion pass uses the live file paths. Unlike
            // the VSS path, there is no snapshot mapping, and it runs before any upload.
            if (!GetRunContext())
                this.QueueFilesForDeletion(files, ((BackupFile)host).GetName());
            System.Collections.Generic.List<string>.Enumerator fileEnumerator;
            fileEnumerator = files.GetEnumerator();
            try {
                while (fileEnumerator.MoveNext()) {
                    HyperVPlanRunner.FileEntryMatcher entry;
                    // A fresh matcher for each file carries the current entry into the predicates
                    // used below.
                    entry = new HyperVPlanRunner.FileEntryMatcher();
                    entry.FileEntry = fileEnumerator.Current;
                    // After the interrupt check, the plan status description is set to the VM name
                    // and current file and saved, so progress shows per file.
                    this.ThrowIfInterrupted();
                    ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Format(App.Strings.StringTable.GetString704(), (object)((BackupFile)host).GetName(), (object)entry.FileEntry);
                    ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
                    if (excludedFiles.Exists(new System.Predicate<string>(entry.MatchesFileEntry))) {
                        global::Logger.Debug(string.Format(App.Strings.StringTable.GetString691(), (object)entry.FileEntry));
                    } else {
                        global::Logger.Info(App.Strings.StringTable.GetString692(), (object)((BackupFile)host).GetName(), (object)entry.FileEntry);
                        System.IO.Stream stream = null;
                        try {
                            // A disk or differencing-disk file that appears in the running-state
                            // list is read through the task context's snapshot path as a
                            // RemoteFileStream. If that open fails, the message is logged and
                            // stream stays null.
                            if (runningStateFiles != null) {
                                if (FileNameHelper.IsDifferencingDisk(entry.FileEntry) || FileNameHelper.IsDiskFile(entry.FileEntry)) {
                                    if (runningStateFiles.Exists(new System.Predicate<string>(entry.MatchesFileName))) {
                                        try {
                                            // The path lookup here uses a new CancelState, not the
                                            // runner's cancelState.
                                            stream = new RemoteFileStream(taskContext.GetSnapshotPath(entry.FileEntry, new CancelState()), System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
                                        } catch (System.Exception openException) {
                                            stream = null;
                                            global::Logger.Info(App.Strings.StringTable.GetString705(), (object)entry.FileEntry, (object)openException.Message);
                                        }
                                    }
                                }
                            }
                            // Every other file, and any running-state file whose remote open
                            // failed, is opened from its local path for shared read.
                            if (stream == null)
                                stream = new LocalFileStream(entry.FileEntry, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite, false);
                            if (stream == null) {
                                global::Logger.Info(App.Strings.StringTable.GetString693(), (object)entry.FileEntry);
                                continue;
                            }
                        } catch (System.Exception) {
                            // A file that cannot be opened is logged and skipped. The continue
                            // moves on to the next entry, and the VM can still finish without that
                            // file.
                            global::Logger.Info(App.Strings.StringTable.GetString694(), (object)entry.FileEntry);
                            continue;
                        }
                        // As in UploadFile, the raw stream is tracked for disposal before it is
                        // wrapped in a CountingStream.
                        openStreams.Add(stream);
                        stream = new CountingStream(stream);
                        BackupItemWithPath item;
                        string relativePath = FileNameHelper.GetRelativePath(entry.FileEntry);
                        string remotePath = BackupPathParser.BuildFilePath(true, hostName, StorageType.HyperV, ((BackupFile)host).GetName(), relativePath.TrimStart(new char[] {
                            '\\'
                        }));
                        try {
                            // This matches the AddFile call in UploadFile except that the second
                            // BackupFlags argument is false here and true in the VSS path.
                            item = ((BackupHistory)((BackupEngineBase)this).GetPendingBytes()).AddFile(stream, remotePath, PathHelper.GetFileName(entry.FileEntry), ((TorbeRo.Backup.Engine.PlanHistory.BaseBackupData)((VmBackupTask)session).BackupData()).CreateDateUTC, stream.Length, TorbeRo.Backup.Engine.BackupBrowser.QueueCreator.FileType.File, new BackupFlags(false, false), (string)null);
                        } catch {
                            stream.Close();
                            throw;
                        }
                        // The interrupt is checked again before the item is registered as
                        // restorable and counted in the summary.
                        this.ThrowIfInterrupted();
                        base.RecordRestorableFile(item, remotePath, (VmBackupTask)session);
                        summary.AddProcessed((BackupFile)host, ((BackupOperation)item).GetSize());
                        base.GetPlanStatus();
                    }
                }
            } finally {
                fileEnumerator.Dispose();
            }
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
            // When CreateSnapshotResult produced no config, a result is rebuilt from the live-path
            // file list filtered by IsPlaceholderFile. That filter applies the same disk-file test
            // as IsDiskFile.
            if ((object)snapshot.GetSnapshotConfig() == null)
                snapshot = new SnapshotResult((ISnapshotSource)(object)(new SnapshotFileList(System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Where<string>(files, HyperVPlanRunner.DelegateCache.ExistingFileFilter ?? (HyperVPlanRunner.DelegateCache.ExistingFileFilter = new System.Func<string, bool>(HyperVPlanRunner.DelegateCache.Instance.IsPlaceholderFile)))))), host.GetId(), (string)null, ((BackupJob)(object)task).GetServerName());
            // The active snapshot's children are cleared before the tree is stored on the session.
            // The session therefore receives the active snapshot without its descendants.
            if ((object)snapshot.GetSnapshotConfig() != null) {
                TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig activeSnapshot;
                activeSnapshot = snapshot.GetSnapshotConfig().GetActiveSnapshot();
                if ((object)activeSnapshot != null)
                    activeSnapshot.Childs.Clear();
            }
            session.SetSnapshots(snapshot.GetSnapshotConfig());
            this.ThrowIfInterrupted();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Wait();
            if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError() != null)
                throw ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError();
            this.ThrowIfInterrupted();
            // Unlike the VSS path, no backup items are marked processed after the VM-level file
            // upload.
            if (((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).UploadedFileCount > 0)
                base.UploadVmFile((VmBackupTask)session, BackupPathParser.BuildFolderPath(true, hostName, StorageType.HyperV, ((VmBackupTask)session).BackupData().MachineName));
            summary.GetItems()[((BackupFile)host).GetName()].IsCompleted = true;
            base.GetPlanStatus();
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Save();
            // Here EnsureMinimumDuration runs after the VM is marked complete; in the VSS path it
            // runs before.
            if (!session.AllFilesPending())
                ElapsedTimeHelper.EnsureMinimumDuration(startTime, cancelState);
            return;
        } catch (BackupAbortException abortException) {
            // An abort here also records the exception as a plan error before cancelling pending
            // uploads; the VSS path only logs and cancels.
            global::Logger.Error((object)string.Format(App.Strings.StringTable.GetString696(), (object)vm.GetName()), (System.Exception)abortException);
            ((BackupEngine)this).GetErrorCreator().CreateError((System.Exception)abortException, Plan());
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Cancel();
            throw;
        } catch (System.Exception exception) {
            if (!(exception is System.OperationCanceledException))
                ElapsedTimeHelper.EnsureMinimumDuration(startTime, cancelState);
            if (((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().GetError() != null)
                ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Cancel();
            throw;
        } finally {
            ((BackupEngineBase)this).ToWebActionInfo(cancelState);
            // Streams are disposed first, before importer cleanup, snapshot release and checkpoint
            // deletion, so none of the VM's files is still held open by this run.
            global::Logger.Warning(App.Strings.StringTable.GetString697(), (object[])(new object[] {
            }));
            System.Collections.Generic.List<System.IO.Stream>.Enumerator streamEnumerator = openStreams.GetEnumerator();
            try {
                while (streamEnumerator.MoveNext()) {
                    System.IO.Stream openStream = streamEnumerator.Current;
                    openStream.Dispose();
                }
            } finally {
                ((System.IDisposable)streamEnumerator).Dispose();
            }
            // Cleanup and release are each wrapped in their own try block. A failure is logged as
            // a warning, and the checkpoint deletion below still runs.
            try {
                vmImporter.Cleanup();
            } catch (System.Exception cleanupException) {
                global::Logger.Warning(App.Strings.StringTable.GetString706(), (object)vmImporter.GetName(), (object)cleanupException.Message);
            }
            try {
                taskContext.ReleaseSnapshot();
            } catch (System.Exception releaseException) {
                global::Logger.Warning(App.Strings.StringTable.GetString707(), (object)releaseException.Message);
            }
            // A created checkpoint is deleted directly. If CreateCheckpoint never returned,
            // checkpoints are removed by this plan's name instead. This call is not wrapped, so an
            // exception here replaces any exception already leaving the try block.
            if (checkpoint != null) {
                BackupCancelState deleteCancelState;
                deleteCancelState = new BackupCancelState(task as BackupJob, cancelState);
                vmImporter.DeleteCheckpoint(checkpoint, deleteCancelState);
            } else {
                BackupCancelState removeCancelState;
                removeCancelState = new BackupCancelState(task as BackupJob, cancelState);
                vmImporter.RemoveCheckpoints(host, removeCancelState, this.GetCheckpointName());
            }
            global::Logger.Warning(((BackupJob)(object)task).GetStateText(host), (object[])(new object[] {
            }));
            // Polls IsBusy once a second through CloudTypeMatcher.Sleep with the runner's
            // cancelState until the VM is no longer busy. The job's state text is logged before
            // and after the wait.
            if (((BackupJob)(object)task).IsBusy(host)) {
                global::Logger.Warning(App.Strings.StringTable.GetString708(), (object[])(new object[] {
                }));
                while (((BackupJob)(object)task).IsBusy(host))
                    CloudTypeMatcher.Sleep(1000, cancelState);
                global::Logger.Warning(App.Strings.StringTable.GetString709(), (object[])(new object[] {
                }));
            }
            global::Logger.Warning(((BackupJob)(object)task).GetStateText(host), (object[])(new object[] {
            }));
            System.Collections.Generic.List<string>.Enumerator leftoverEnumerator;
            // Checkpoint files are listed again through a fresh snapshot result. Each one that
            // also appeared in the checkpoint list taken during the backup is logged as a warning,
            // compared ignoring case.
            leftoverEnumerator = this.CreateSnapshotResult(host, task as BackupJob).GetCheckpointFiles(host.GetId(), files, false).GetEnumerator();
            try {
                while (leftoverEnumerator.MoveNext()) {
                    HyperVPlanRunner.ItemNameMatcher nameMatcher;
                    nameMatcher = new HyperVPlanRunner.ItemNameMatcher();
                    nameMatcher.EntryName = leftoverEnumerator.Current;
                    if (System.Linq.Enumerable.Any<string>(checkpointFiles, new System.Func<string, bool>(nameMatcher.MatchesName)))
                        global::Logger.Warning(App.Strings.StringTable.GetString710(), (object)nameMatcher.EntryName);
                }
            } finally {
                leftoverEnumerator.Dispose();
            }
        }
    }

    /// <summary>
    /// Chooses the per-VM method. When BackupJob.SupportsCheckpoints() is false, the VSS path runs;
    /// otherwise the checkpoint path runs with a Production checkpoint. The snapshot type read from
    /// GetRestoreBudget() cast to the Hyper-V plan is only logged.
    /// </summary>
    protected override void BackupVm(IBackupTask task, BackupFile vm, VmBackupTask backup) {
        global::Logger.Info(App.Strings.StringTable.GetString711(), (object)(((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesHyperVPlan)(object)(((BackupPlanRunner<ArchiveErrorContext>)this).GetRestoreBudget())).SnapshotType));
        if (!global::BackupJob.SupportsCheckpoints()) {
            global::Logger.Info((object)App.Strings.StringTable.GetString712());
            this.BackupWithVss(task, vm, backup);
            return;
        }
        this.BackupWithCheckpoint(task, vm, backup, TorbeRo.Backup.Engine.Plan.VM.BackupSnapshotType.Production);
    }

    /// <summary>
    /// Builds the VSS path's exclude list from the VM's snapshot tree. Files that pass IsConfigFile
    /// are mapped to snapshot paths and loaded as SnapshotInfo, and infos without an archive are
    /// logged. The tree comes from the plan's HyperVMachinesEx entry whose VMName equals the VM
    /// name, falling back to the snapshot result's config; with neither, nothing is excluded. The
    /// exclusions are computed before UpdateEnableStateByPlan adjusts the tree.
    /// </summary>
    private System.Collections.Generic.List<string> BuildExcludeList(BackupFile vm, System.Collections.Generic.List<string> files, BackupStorageClient storage, SnapshotResult snapshot) {
        HyperVPlanRunner.VmConfigMatcher matcher;
        matcher = new HyperVPlanRunner.VmConfigMatcher();
        matcher.StorageClient = storage;
        matcher.Owner = this;
        matcher.TargetVm = vm;
        string[] configFiles;
        // Config files are resolved to their snapshot paths through
        // VmConfigMatcher.ResolveRemotePath, so the loader reads them from the snapshot rather
        // than from the live VM.
        configFiles = System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<string, string>(System.Linq.Enumerable.Where<string>(files, HyperVPlanRunner.DelegateCache.ConfigFileFilter ?? (HyperVPlanRunner.DelegateCache.ConfigFileFilter = new System.Func<string, bool>(HyperVPlanRunner.DelegateCache.Instance.IsConfigFile))), new System.Func<string, string>(matcher.ResolveRemotePath)));
        SnapshotCatalog.SnapshotInfo[] snapshots;
        snapshots = SnapshotCatalog.SnapshotInfo.Load(System.Linq.Enumerable.ToArray<string>(configFiles));
        global::Logger.Info((object)string.Format(App.Strings.StringTable.GetString713(), (object)System.Linq.Enumerable.Count<string>(configFiles), (object)(string.Join(App.Strings.StringTable.GetString714(), configFiles))));
        foreach (SnapshotCatalog.SnapshotInfo info in System.Linq.Enumerable.Where<SnapshotCatalog.SnapshotInfo>(snapshots, HyperVPlanRunner.DelegateCache.SnapshotArchiveFilter ?? (HyperVPlanRunner.DelegateCache.SnapshotArchiveFilter = new System.Func<SnapshotCatalog.SnapshotInfo, bool>(HyperVPlanRunner.DelegateCache.Instance.HasNoArchive)))) {
            global::Logger.Info((object)info.Describe(App.Strings.StringTable.GetIndent()));
        }
        global::Logger.Info((object)App.Strings.StringTable.GetString715());
        TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig snapshotConfig;
        // FirstOrDefault takes the first plan entry whose name matches. Later entries with the
        // same VM name are ignored.
        snapshotConfig = System.Linq.Enumerable.FirstOrDefault<TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig>(System.Linq.Enumerable.Select<TorbeRo.Backup.Engine.Plan.VM.HyperVVMConfig, TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig>(System.Linq.Enumerable.Where<TorbeRo.Backup.Engine.Plan.VM.HyperVVMConfig>(this.GetHyperVPlan().HyperVMachinesEx, new System.Func<TorbeRo.Backup.Engine.Plan.VM.HyperVVMConfig, bool>(matcher.MatchesVmName)), HyperVPlanRunner.DelegateCache.SnapshotSelector ?? (HyperVPlanRunner.DelegateCache.SnapshotSelector = new System.Func<TorbeRo.Backup.Engine.Plan.VM.HyperVVMConfig, TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig>(HyperVPlanRunner.DelegateCache.Instance.GetSnapshotConfig))));
        if ((object)snapshotConfig == null) {
            global::Logger.Info((object)(string.Format(App.Strings.StringTable.GetString716(), (object)(matcher.TargetVm.GetName()))));
            snapshotConfig = snapshot.GetSnapshotConfig();
        } else
            global::Logger.Info((object)string.Format(App.Strings.StringTable.GetString717(), (object)snapshotConfig.DumpConfig(App.Strings.StringTable.GetIndent())));
        // Without a tree from either source, an empty list is returned and UploadFile skips
        // nothing.
        if ((object)snapshotConfig == null)
            return new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> excludedFiles;
        excludedFiles = TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig.PrepareExcludeFilter(snapshotConfig, snapshots);
        // Called after the exclusions have been computed, with the tree in use and the snapshot
        // result's own config.
        TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig.UpdateEnableStateByPlan(snapshotConfig, snapshot.GetSnapshotConfig());
        return excludedFiles;
    }

    /// <summary>
    /// Builds a SnapshotResult for one VM from its disk files, as vmImporter lists them at call
    /// time, plus the VM's current snapshot name and the job's server name. vmImporter must be set
    /// before the call; both per-VM paths assign it first.
    /// </summary>
    private SnapshotResult CreateSnapshotResult(HyperVVmHost vm, BackupJob job) {
        global::Logger.Info((object)(string.Format(App.Strings.StringTable.GetString718(), (object)(vm.GetId()))));
        System.Collections.Generic.List<string> vmFiles;
        vmFiles = vmImporter.GetVmFiles(vm);
        SnapshotResult result;
        System.Collections.Generic.List<string> diskFiles;
        diskFiles = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string>.Enumerator fileEnumerator;
        fileEnumerator = vmFiles.GetEnumerator();
        try {
            while (fileEnumerator.MoveNext()) {
                string file = fileEnumerator.Current;
                // Only files that pass FileNameHelper.IsDiskFile go into the selection; config and
                // other files are left out.
                if (FileNameHelper.IsDiskFile(file))
                    diskFiles.Add(file);
            }
        } finally {
            fileEnumerator.Dispose();
        }
        if (vm.GetSnapshot() != null)
            global::Logger.Info((object)(string.Format(App.Strings.StringTable.GetString719(), (object)(vm.GetSnapshotName()))));
        else
            global::Logger.Info((object)(string.Format(App.Strings.StringTable.GetString720(), new object[] {
        })));
        result = new SnapshotResult((ISnapshotSource)(object)(new SnapshotSelection(diskFiles.ToArray(), vm.GetId(), vm.GetSnapshotName(), job.GetServerName())), vm.GetId(), (string)null, job.GetServerName());
        // Logs the VM id and one of two table strings, chosen by whether the result carries a
        // snapshot config.
        global::Logger.Info((object)(string.Format(App.Strings.StringTable.GetString721(), (object)(vm.GetId()), (object)(((object)result.GetSnapshotConfig() != null ? App.Strings.StringTable.GetString723() : App.Strings.StringTable.GetString722())))));
        return result;
    }

    /// <summary>
    /// Used by the VSS path before uploading. For each file, it computes a remote path from the
    /// file's snapshot path and hands it to ToWebActionInfo, then calls IsTrueFull and
    /// ProcessDeletions once. A folder contributes each child as its folder name and file name
    /// joined by GetPathFormat. A plain file contributes only its file name, and leading
    /// backslashes are trimmed in both cases.
    /// </summary>
    private void QueueSnapshotFilesForDeletion(System.Collections.Generic.List<string> files, string vmName, BackupStorageClient storage) {
        global::Logger.Info((object)(App.Strings.StringTable.GetString724()));
        System.Collections.Generic.List<string>.Enumerator fileEnumerator;
        fileEnumerator = files.GetEnumerator();
        try {
            while (fileEnumerator.MoveNext()) {
                string file = fileEnumerator.Current;
                string snapshotPath;
                snapshotPath = ((BackupTaskContext)storage).GetSnapshotPath(file, cancelState);
                if (ArchivePathHelper.IsFolder(snapshotPath)) {
                    string folderName;
                    folderName = PathHelper.GetFileName(snapshotPath);
                    System.Collections.Generic.List<string>.Enumerator childEnumerator;
                    childEnumerator = ArchivePathHelper.GetFiles(snapshotPath).GetEnumerator();
                    try {
                        while (childEnumerator.MoveNext()) {
                            string childFile = childEnumerator.Current;
                            string relativePath;
                            relativePath = string.Format(App.Strings.StringTable.GetPathFormat(), (object)folderName, (object)PathHelper.GetFileName(childFile));
                            string remotePath;
                            remotePath = BackupPathParser.BuildFilePath(true, ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, StorageType.HyperV, vmName, relativePath.TrimStart(new char[] {
                                '\\'
                            }));
                            ((BackupEngineBase)this).ToWebActionInfo(remotePath);
                        }
                    } finally {
                        childEnumerator.Dispose();
                    }
                } else {
                    string fileName;
                    fileName = PathHelper.GetFileName(snapshotPath);
                    string remotePath;
                    remotePath = BackupPathParser.BuildFilePath(true, ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, StorageType.HyperV, vmName, fileName.TrimStart(new char[] {
                        '\\'
                    }));
                    ((BackupEngineBase)this).ToWebActionInfo(remotePath);
                }
            }
        } finally {
            fileEnumerator.Dispose();
        }
        // IsTrueFull's return value is not used. ProcessDeletions runs only after every path has
        // been handed over.
        this.IsTrueFull();
        this.ProcessDeletions();
        global::Logger.Info((object)App.Strings.StringTable.GetString725());
    }

    /// <summary>
    /// The checkpoint path's counterpart to QueueSnapshotFilesForDeletion. It works on the live
    /// paths with no snapshot mapping, joins a folder child's relative path rather than its bare
    /// file name, and gives a plain file the same trimmed relative path BackupWithCheckpoint uses
    /// when uploading it.
    /// </summary>
    private void QueueFilesForDeletion(System.Collections.Generic.List<string> files, string vmName) {
        global::Logger.Info((object)App.Strings.StringTable.GetString726());
        System.Collections.Generic.List<string>.Enumerator fileEnumerator;
        fileEnumerator = files.GetEnumerator();
        try {
            while (fileEnumerator.MoveNext()) {
                string file = fileEnumerator.Current;
                if (ArchivePathHelper.IsFolder(file)) {
                    string folderName;
                    folderName = PathHelper.GetFileName(file);
                    System.Collections.Generic.List<string>.Enumerator childEnumerator;
                    childEnumerator = ArchivePathHelper.GetFiles(file).GetEnumerator();
                    try {
                        while (childEnumerator.MoveNext()) {
                            string childFile = childEnumerator.Current;
                            string relativePath;
                            relativePath = string.Format(App.Strings.StringTable.GetPathFormat(), (object)folderName, (object)FileNameHelper.GetRelativePath(childFile));
                            string remotePath;
                            remotePath = BackupPathParser.BuildFilePath(true, ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, StorageType.HyperV, vmName, relativePath.TrimStart(new char[] {
                                '\\'
                            }));
                            ((BackupEngineBase)this).ToWebActionInfo(remotePath);
                        }
                    } finally {
                        childEnumerator.Dispose();
                    }
                } else {
                    string relativePath;
                    relativePath = FileNameHelper.GetRelativePath(file);
                    string remotePath;
                    remotePath = BackupPathParser.BuildFilePath(true, ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, StorageType.HyperV, vmName, relativePath.TrimStart(new char[] {
                        '\\'
                    }));
                    ((BackupEngineBase)this).ToWebActionInfo(remotePath);
                }
            }
        } finally {
            fileEnumerator.Dispose();
        }
        // As in the VSS variant, IsTrueFull's result is not used, and ProcessDeletions runs after
        // all remote paths have been handed over.
        this.IsTrueFull();
        this.ProcessDeletions();
        global::Logger.Info((object)App.Strings.StringTable.GetString727());
    }

    /// <summary>
    /// An OperationCanceledException from RunPlan is logged at info level and not rethrown; any
    /// other exception propagates.
    /// </summary>
    protected override void RunBackup() {
        try {
            this.RunPlan();
        } catch (System.OperationCanceledException exception) {
            global::Logger.Info((object)exception);
        }
    }

    /// <summary>
    /// CheckRunState decides whether to run at all and sets both flags, and StartTimers runs before
    /// either branch. The cleanup-only branch calls GetInstanceMutex instead of backing up.
    /// Cancellation inside the try is swallowed so GetHandlers and the hybrid flag step still run.
    /// GetErrorCollector runs only when InterruptReason is 0 and a real backup ran.
    /// </summary>
    private void RunPlan() {
        bool cleanupOnly;
        cleanupOnly = false;
        bool refreshSettings;
        refreshSettings = false;
        if (!this.CheckRunState(ref cleanupOnly, ref refreshSettings))
            return;
        this.StartTimers();
        try {
            if (refreshSettings)
                ((BackupEngineBase)(object)this).GetBackupSettings2();
            if (cleanupOnly)
                this.GetInstanceMutex();
            else
                this.BackupVirtualMachines(pathsToProcess);
        } catch (System.OperationCanceledException) {
        }
        this.GetHandlers();
        if (((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)(object)(this.Plan())).IsHybrid())
            this.RaisePlanFlag();
        if ((int)InterruptReason == 0 && !cleanupOnly)
            this.GetErrorCollector();
    }

    /// <summary>
    /// Sets up settings, history and storage for the whole run, then backs up VMs one connection at
    /// a time until FindNextVm returns null. The list passed in is shared through ExclusionContext,
    /// and FindNextVm receives it. For a plan with VMBackupType Selected, every plan VM name absent
    /// from that list afterwards is logged, written to the report and counted in vmNotFoundCount.
    /// </summary>
    private void BackupVirtualMachines(System.Collections.Generic.List<string> excludedFiles) {
        HyperVPlanRunner.ExclusionContext context;
        context = new HyperVPlanRunner.ExclusionContext();
        context.Owner = this;
        context.ExcludedFiles = excludedFiles;
        this.ThrowIfInterrupted();
        // The base settings are adjusted for the run: not simple, differential upload on without
        // VSS, and the rebackup date and block-level flag copied from the plan. SetBackupOptions
        // then receives the result.
        backupFileSettings = ((BackupPlanRunner<ArchiveErrorContext>)(object)this).GetBackupSettings2();
        backupFileSettings.IsSimple = false;
        backupFileSettings.UseVSSForDifferentialUpload = false;
        ((TorbeRo.Backup.Engine.Plan.IBackupFileSettings)backupFileSettings).UseDifferentialUpload = true;
        backupFileSettings.ReBackupModifiedSinceUTC = ((TorbeRo.Backup.Engine.Plan.BaseBackupPlan)((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan())).ReBackupModifiedSinceUTC;
        backupFileSettings.UseBlockLevelUpload = ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).UseBlockLevelUpload;
        Connection2.SetBackupOptions(true, (TorbeRo.Backup.Engine.Plan.IBackupFileSettings)backupFileSettings);
        ((BackupPlanRunner<ArchiveErrorContext>)(object)this).ToWebActionInfo((ArchiveErrorContext)(object)(new BackupOperation2(Plan().ID, Catalog, ((BackupEngine)(object)this).GetPlanStatus(), ((BackupEngine)this).GetErrorTracker())));
        ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().SetEnabled(false);
        // Storage is created after the history is disabled with SetEnabled(false), using the run
        // context and no plan status.
        storage = base.CreateStorage((TorbeRo.Backup.Engine.Plan.IBackupFileSettings)backupFileSettings, GetRunContext(), (TorbeRo.Backup.Engine.Status.PlanStatus)null);
        ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Save(TorbeRo.Backup.Engine.Status.ExecutionStatus.Running);
        BackupFileProcessor processor;
        // The item handler attached after this writer makes every item added to the history pass
        // through SetItemPath, which applies the restore path.
        processor = new BackupFileProcessor((TorbeRo.Backup.Engine.Plan.IBackupFileSettings)backupFileSettings, BackupJob, Plan().ID, cancelState);
        ((BackupEngineBase)this).ToWebActionInfo(new ArchiveWriter((TorbeRo.Backup.Engine.Plan.IBackupFileSettings)backupFileSettings, BackupJob, (BackupFileSource)(object)processor, Plan().ID, GetRunContext(), cancelState, ((BackupEngine)this).GetErrorTracker(), ((BackupEngine)this).GetPlanStatus(), default(int?)));
        ((BackupHistory)(object)((BackupEngineBase)this).GetPendingBytes()).AddItemHandler(new System.EventHandler<TorbeRo.Backup.Engine.Utils.EventArgs<BackupOperation>>(context.OnParamsChanged));
        HyperVConnectionSettings initialSettings;
        initialSettings = (HyperVConnectionSettings)(object)((ConnectionBase)(object)(new HyperVSessionBuilder())).CreateSettings();
        bool cleanupVms;
        // The result of TryDeleteFile on the plan host is kept and passed to CleanUpVms once the
        // loop ends.
        cleanupVms = this.TryDeleteFile(((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host);
        try {
            // Each iteration opens a new connection and asks it for the next VM. The connection is
            // disposed even if that VM's backup throws, and a null VM ends the loop.
            while (true) {
                HyperVSessionBuilder builder;
                builder = new HyperVSessionBuilder();
                HyperVConnectionSettings settings;
                settings = (HyperVConnectionSettings)(object)((ConnectionBase)(object)builder).CreateSettings();
                BackupJob job;
                job = (BackupJob)(object)((ConnectionBase)(object)builder).Connect((ConnectionSettings)(object)settings);
                try {
                    HyperVVmHost vm;
                    vm = (HyperVVmHost)(object)base.FindNextVm((IBackupTask)(object)job, context.ExcludedFiles);
                    if ((object)vm == null)
                        break;
                    base.BackupSingleVm((IBackupTask)(object)job, (BackupFile)(object)vm);
                } finally {
                    ((System.IDisposable)job).Dispose();
                }
            }
        } finally {
            // Runs even when a VM backup throws, using processedVms, the plan host, the Hyper-V
            // folder name and the flag from TryDeleteFile.
            this.CleanUpVms(processedVms, ((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, TorbeRo.Backup.Engine.PlanHistory.HistoryPathHelper.HVFolderName, cleanupVms);
        }
        // Every session collected in backupResults is disposed once all VMs have been handled.
        System.Collections.Generic.List<VmBackupTask>.Enumerator resultEnumerator;
        resultEnumerator = backupResults.GetEnumerator();
        try {
            while (resultEnumerator.MoveNext()) {
                VmBackupTask result = resultEnumerator.Current;
                ((HyperVBackupSession)(object)result).Dispose();
            }
        } finally {
            ((System.IDisposable)resultEnumerator).Dispose();
        }
        if (((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).VMBackupType == TorbeRo.Backup.Engine.Plan.VM.VMBackupTypes.Selected) {
            System.Collections.Generic.IEnumerable<string> missingVms;
            missingVms = (System.Collections.Generic.IEnumerable<string>)System.Linq.Enumerable.Where<string>(((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).VirtualMachines, context.ExcludeFilter ?? (context.ExcludeFilter = new System.Func<string, bool>(context.IsNotExcluded)));
            System.Collections.Generic.IEnumerator<string> missingEnumerator;
            missingEnumerator = missingVms.GetEnumerator();
            try {
                while (missingEnumerator.MoveNext()) {
                    string vmName = missingEnumerator.Current;
                    global::Logger.Error(App.Strings.StringTable.GetString728(), (object)vmName);
                    ReportWriter2.Write(new TorbeRo.Backup.Engine.Utils.Report.Record(Connection2, TorbeRo.Backup.Engine.Properties.Resources.strErrorVMwareNotFound, TorbeRo.Backup.Engine.Utils.Report.OperationTypes.Backup, vmName, 0L, Plan().ID, System.DateTime.Now, 0));
                    // The checked increment throws OverflowException instead of wrapping past
                    // int.MaxValue.
                    vmNotFoundCount = checked(vmNotFoundCount + 1);
                }
            } finally {
                ((System.IDisposable)missingEnumerator).Dispose();
            }
        }
        ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this).GetPlanStatus()).Description = string.Empty;
        this.ThrowIfInterrupted();
        // When GetRestoreBudget() is true, the history is begun, handed to ToWebActionInfo, then
        // flushed and waited on. An interrupt detected between those steps stops it before the
        // flush.
        if (((BackupEngineBase)(object)this).GetRestoreBudget()) {
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Begin();
            ((BackupEngineBase)(object)this).ToWebActionInfo((BackupHistory)(object)((BackupEngineBase)(object)this).GetPendingBytes());
            this.ThrowIfInterrupted();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Flush();
            ((BackupPlanRunner<ArchiveErrorContext>)this).GetPendingBytes().Wait();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string GetHostName() {
        // The host name is the local machine name from HostInfo, not the plan's Host value.
        return HostInfo.GetMachineName();
    }

    /// <summary>
    /// Sets a restore path on items that carry a path before the base handling runs. Items of other
    /// types, or a null or empty restore path, go straight to the base.
    /// </summary>
    protected override void SetItemPath(BackupOperation item, bool updateParent = false) {
        string restorePath;
        restorePath = ((BackupEngineBase)this).ToWebActionInfo(((BackupPlanRunner<ArchiveErrorContext>)this).GetRestoreBudget());
        BackupItemWithPath itemWithPath;
        itemWithPath = item as BackupItemWithPath;
        if ((object)itemWithPath != null && !string.IsNullOrEmpty(restorePath))
            itemWithPath.SetRestorePath(restorePath);
        base.SetItemPath(item, updateParent);
    }

    /// <summary>
    /// Queries the catalog for items under the single given path on the plan host, with Hyper-V
    /// storage type and the retention policy. It executes the query with the runner's cancel state
    /// and returns what CollectItems extracts from it.
    /// </summary>
    protected override System.Collections.Generic.List<DeleteItem> GetFilesToDelete(BackupJob2 job, string path, RetentionPolicy policy) {
        FileQuery query;
        query = new FileQuery(((TorbeRo.Backup.Engine.Plan.VM.BackupVirtualMachinesPlan)(object)this.GetHyperVPlan()).Host, StorageType.HyperV, (System.Collections.Generic.IEnumerable<string>)(new string[] {
            path
        }), policy, Catalog, (BackupSession)job, ((BackupEngine)this).GetInstanceMutex());
        ((BackupItemResult)(object)query).Execute(cancelState);
        return ((BackupPlanRunner<ArchiveErrorContext>)this).CollectItems((BackupItemResult)(object)query);
    }

    /// <summary>
    /// Holds the path captured by UploadFile's exclusion predicate.
    /// </summary>
    private sealed class PathMatcher {
        public string FilePath;

        public PathMatcher() {
            return;
        }

        /// <summary>
        /// Compares the whole path ignoring case under the current culture. For example, \A\b.vhdx
        /// matches \a\B.VHDX, but \a\b.vhdx does not match \a\b.avhdx.
        /// </summary>
        internal bool MatchesPath(string path) {
            return path.Equals(this.FilePath, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// Connects the storage client's snapshot events and path lookups back to the runner during
    /// BackupWithVss.
    /// </summary>
    private sealed class StatusReporter {
        public HyperVPlanRunner Owner;
        public BackupStorageClient Storage;

        public StatusReporter() {
            return;
        }

        /// <summary>
        /// Shows the event's message as the plan description and saves the status as
        /// CreatingSnapshot.
        /// </summary>
        internal void OnProgress(object sender, StatusEventArgs e) {
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this.Owner).GetPlanStatus()).Description = e.GetMessage();
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this.Owner).GetPlanStatus()).Save(TorbeRo.Backup.Engine.Status.ExecutionStatus.CreatingSnapshot);
        }

        /// <summary>
        /// Clears the description and saves the status as Running once the storage client reports
        /// completion.
        /// </summary>
        internal void OnComplete(object sender, StatusEventArgs e) {
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this.Owner).GetPlanStatus()).Description = string.Empty;
            ((TorbeRo.Backup.Engine.Status.CopyStatus)((BackupEngine)this.Owner).GetPlanStatus()).Save(TorbeRo.Backup.Engine.Status.ExecutionStatus.Running);
        }

        /// <summary>
        /// Maps a live file path to its path inside the current VSS snapshot, using the owner's
        /// cancel state.
        /// </summary>
        internal string GetRemoteFile(string path) {
            return ((BackupTaskContext)this.Storage).GetSnapshotPath(path, this.Owner.cancelState);
        }
    }

    /// <summary>
    /// Shared delegates for the lambdas that capture no state. Each static field is created from
    /// Instance the first time a caller finds it null through ?? and is reused afterwards.
    /// </summary>
    [System.Serializable]
    private sealed class DelegateCache {
        public static System.Func<string, bool> PassThroughFilter;
        public static System.Action<string> LogAction;
        public static System.Func<string, bool> ExistingFileFilter;
        public static System.Func<string, bool> ConfigFileFilter;
        public static System.Func<SnapshotCatalog.SnapshotInfo, bool> SnapshotArchiveFilter;
        public static System.Func<TorbeRo.Backup.Engine.Plan.VM.HyperVVMConfig, TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig> SnapshotSelector;
        public static readonly HyperVPlanRunner.DelegateCache Instance;

        static DelegateCache() {
            HyperVPlanRunner.DelegateCache.Instance = new HyperVPlanRunner.DelegateCache();
            return;
        }

        public DelegateCache() {
            return;
        }

        internal bool IsDiskFile(string path) {
            return FileNameHelper.IsDiskFile(path);
        }

        internal void IgnoreName(string name) {
            return;
        }

        /// <summary>
        /// Applies the same disk-file test as IsDiskFile. BackupWithCheckpoint uses it as the
        /// filter when rebuilding a snapshot list.
        /// </summary>
        internal bool IsPlaceholderFile(string path) {
            return FileNameHelper.IsDiskFile(path);
        }

        /// <summary>
        /// Lowercases the path's extension with the invariant culture and checks it against four
        /// extensions from the string table. A new list is built on every call.
        /// </summary>
        internal bool IsConfigFile(string path) {
            return new System.Collections.Generic.List<string>() {
                (string)App.Strings.StringTable.GetString688(),
                (string)App.Strings.StringTable.GetConfigExtension(),
                (string)App.Strings.StringTable.GetString687(),
                (string)(App.Strings.StringTable.GetString729())
            }.Contains(PathHelper.GetExtension(path).ToLowerInvariant());
        }

        /// <summary>
        /// Selects snapshot infos without an archive, which BuildExcludeList logs one by one.
        /// </summary>
        internal bool HasNoArchive(SnapshotCatalog.SnapshotInfo info) {
            return (object)info.GetArchive() == null;
        }

        internal TorbeRo.Backup.Engine.VM.HyperVSnapshotConfig GetSnapshotConfig(TorbeRo.Backup.Engine.Plan.VM.HyperVVMConfig config) {
            return config.SnapshotConfig;
        }
    }

    /// <summary>
    /// Holds the current file entry for the predicates used in BackupWithCheckpoint's upload loop.
    /// </summary>
    private sealed class FileEntryMatcher {
        public string FileEntry;

        public FileEntryMatcher() {
            return;
        }

        internal bool MatchesFileEntry(string path) {
            return path.Equals(this.FileEntry, System.StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Performs the same whole-path, case-insensitive comparison as MatchesFileEntry, here
        /// against the running-state file list.
        /// </summary>
        internal bool MatchesFileName(string path) {
            return path.Equals(this.FileEntry, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// Holds one leftover checkpoint file name for the final check in BackupWithCheckpoint.
    /// </summary>
    private sealed class ItemNameMatcher {
        public string EntryName;

        public ItemNameMatcher() {
            return;
        }

        internal bool MatchesName(string name) {
            return name.Equals(this.EntryName, System.StringComparison.CurrentCultureIgnoreCase);
        }
    }

    /// <summary>
    /// Captures the storage client, runner and VM for the selectors and predicates used in
    /// BuildExcludeList.
    /// </summary>
    private sealed class VmConfigMatcher {
        public BackupStorageClient StorageClient;
        public HyperVPlanRunner Owner;
        public BackupFile TargetVm;

        public VmConfigMatcher() {
            return;
        }

        internal string ResolveRemotePath(string path) {
            return ((BackupTaskContext)this.StorageClient).GetSnapshotPath(path, this.Owner.cancelState);
        }

        /// <summary>
        /// Uses string ==, so the plan entry's VM name must match exactly, including case, unlike
        /// the path matchers above.
        /// </summary>
        internal bool MatchesVmName(TorbeRo.Backup.Engine.Plan.VM.HyperVVMConfig config) {
            return config.VMName == this.TargetVm.GetName();
        }
    }

    /// <summary>
    /// Shares the VM list given to BackupVirtualMachines between FindNextVm, the history item
    /// handler and the selected-VM check at the end.
    /// </summary>
    private sealed class ExclusionContext {
        public HyperVPlanRunner Owner;
        public System.Collections.Generic.List<string> ExcludedFiles;
        /// <summary>
        /// Caches the IsNotExcluded delegate; it is created on first use.
        /// </summary>
        public System.Func<string, bool> ExcludeFilter;

        public ExclusionContext() {
            return;
        }

        /// <summary>
        /// Forwards every item added to the history into SetItemPath, without updating the parent.
        /// </summary>
        internal void OnParamsChanged(object sender, TorbeRo.Backup.Engine.Utils.EventArgs<BackupOperation> e) {
            this.Owner.SetItemPath(e.Params, false);
        }

        /// <summary>
        /// True when the name is not in ExcludedFiles. List.Contains compares ordinally and with
        /// case, so a name differing only in case counts as absent.
        /// </summary>
        internal bool IsNotExcluded(string name) {
            return !this.ExcludedFiles.Contains(name);
        }
    }
}
