/*
 * Copies every file version recorded for one plan to a new backup path, optionally in a different
 * bucket, on the same account. RunCommand reads the plan's versions from the local database, maps
 * each to a migration path and keeps the first version per path in a PlanItems list. CreateCopyJob
 * then builds a CopyJob with the original connection as source and a cloned, re-targeted
 * connection as destination. The job's item event enqueues work into a BackupRunner, whose copied
 * and error handlers advance a shared counter and redraw one progress line under a lock.
 * PrepareRun must run before CheckMasterPassword and RunCommand because it creates the parameter
 * fields they read.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Base.Encryption;

public class CopyMoveCommand : CommandBase {
    /// <summary>
    /// Console row and column where the copy progress line is redrawn in place by UpdateProgress.
    /// </summary>
    private int progressRow;
    private int progressColumn;
    /// <summary>
    /// Denominator for the progress percentage; RunCommand sets it to the number of planned items.
    /// </summary>
    private long totalItems;
    /// <summary>
    /// Length of the last progress text, used to blank out the previous line before writing the
    /// next.
    /// </summary>
    private int lastLineLength;
    /// <summary>
    /// Kept in a field so OnItemReady can enqueue into it and the finally block can dispose it.
    /// </summary>
    private BackupRunner runner;
    /// <summary>
    /// Incremented by both OnFileCopied and OnFileError, so failed files also move the percentage
    /// toward 100.
    /// </summary>
    private long processedItems;
    private long restoreTotal;
    private CommandParameter pathParameter;
    private CommandParameter bucketParameter;
    private CommandParameter nonCompressedParameter;
    public override CommandParameter GetParameter() {
        return new CommandParameter(StringTable.LookupString1899(), StringTable.LookupString1900());
    }
    /// <summary>
    /// The path must be given and must pass WriteLine2, which is this class's regex test and not
    /// the base output method. Each failure prints an error, marks the run failed and returns false
    /// before the base check runs.
    /// </summary>
    protected override bool CheckMasterPassword() {
        if (!pathParameter.IsSpecified()) {
            ConsoleWriter.WriteError(StringTable.LookupString1901());
            Finish(false);
            return false;
        }
        if (!WriteLine2(pathParameter.GetValue())) {
            ConsoleWriter.WriteError(StringTable.LookupString1902(), pathParameter.GetValue());
            Finish(false);
            return false;
        }
        return base.CheckMasterPassword();
    }
    protected override string GetCommandName() {
        return StringTable.LookupString1903();
    }
    protected override void RunCommand() {
        // The current ForceSharing value is saved because the run switches it on later; the
        // finally block puts it back.
        bool oldForceSharing = AppConfigProvider.GetInstance().GetSettings().CopyMoveOptions.ForceSharing;
        try {
            // A missing account ends the run as failed before any files are read.
            Connection = ((PlanResolver) this).FindAccount(ConnectionParameter, false, false);
            if (Connection == null) {
                Finish(false);
                return;
            }
            string backupPath = pathParameter.GetValue();
            string bucket = bucketParameter.GetValue();
            // ConnectionNameParameter holds the encryption password parameter that PrepareRun
            // registers under that field.
            string password = ConnectionNameParameter.GetValue();
            // The non-compressed flag is false unless the parameter carries a value.
            bool nonCompressed = nonCompressedParameter.HasValue() ? nonCompressedParameter.GetBoolValue() : false;
            // Keyed by migration path. Only the first file version that maps to a path is kept;
            // later ones are logged and skipped.
            Dictionary<string, PlanItemMigration> files = new Dictionary<string, PlanItemMigration>();
            ConnectionContext util = SqliteDatabaseAccessor.GetDatabaseUtil(Connection, false);
            int planId = util.GetPlanId(Connection);
            RestoreSession queueCreator = new RestoreSession(Connection);
            // Make sure migration uses recoverable format
            Connection.GetServer().GetSettings().SupportsCbFileContainers = false;
            // Must match actual file names
            TorbeRo.Client.Options.AdvancedOptions.Instance.DoNotDecompressDecrypt = true;
            // Used only as the denominator of the scanning percentage.
            long totalFiles = util.GetFileCount(planId);
            string updateProgressMessage = StringTable.LookupString1904();
            // Saved so each scan step can rewrite the percentage at the same console spot.
            int curRow = GetOutputCount();
            int curColumn = GetOutputLength();

            // Counts every version read, including skipped ones, so the scan percentage reaches
            // the end of the list.
            long currentFileId = 0;
            long totalSize = 0;
            foreach (FileVersion file in util.GetFiles(planId))
            {
                currentFileId += 1;
                // IndexOf returns -1 when the marker is absent and a larger index when it appears
                // later. Both of those cases are processed; only a match at position 0 is skipped.
                if (file.HistoryPath.IndexOf(StringTable.LookupString1905()) != 0) // File in deleted folder or in DB folder. Skip it.
                {
                    // A version counts as encrypted when it has a file-name IV.
                    bool isEncrypted = file.FileNameIV != null;
                    string uploadFolder = string.Format(
                        StringTable.Text100(),
                        EngineSettings.S3FolderPrefix, Connection.BackupPath);
                    string historyPath = uploadFolder + StringTable.LookupString1906() + file.HistoryPath;
                    if (isEncrypted && nonCompressed)
                    {
                        // History path is encrypted name.
                        // File is broken, so if we require non-compressed files, skip this one.
                        AppLog.LogInfoFormat(StringTable.LookupString1907(), file.HistoryPath);
                        continue;
                    }
                    FileVersion diffOriginalFile = null;
                    // Differential versions also load their parent version, so the parameters
                    // describe both the diff and the file it is based on.
                    if (file.IsDifferential)
                    {
                        diffOriginalFile = util.GetFileVersion(file.DBDifferentialParentID);
                    }

                    // Prepare file params
                    BaseParameters fileParams = new BaseParameters(file, password, diffOriginalFile);
                    
                    fileParams.SetUploadFolder(uploadFolder);
                    string s3Path = Connection.GetCloudPath(fileParams).GetPath();

                    // Remove suffix
                    if (file.IsDifferential)
                    {
                        // Cuts the path at the last occurrence of the differential data file name,
                        // so path + name becomes path. If the name is not found, LastIndexOf gives
                        // -1, Substring throws, and the outer catch ends the whole run.
                        s3Path = s3Path.Substring(0, s3Path.LastIndexOf(BaseConnection.DifferentialDataFileName, StringComparison.OrdinalIgnoreCase));
                    }
                    else if (file.IsBlockLevel2)
                    {
                        // Block-level versions lose their revision suffix the same way, so all
                        // revisions of a file share one key.
                        string suffix = string.Format(
                            StringTable.LookupString1118(), file.BlockLevelRevision);
                        s3Path = s3Path.Substring(0, s3Path.LastIndexOf(suffix, StringComparison.OrdinalIgnoreCase));
                    }

                    // replace backup path with migration path
                    string delimeter = StringTable.Text200();
                    // The delimiter appended to the migration path depends on whether the stripped
                    // path ends in a backslash.
                    if (s3Path[s3Path.Length - 1] == '\\')
                        delimeter = StringTable.LookupString1906();
                    s3Path = PlanPathHelper.GetMigrationPath(s3Path) + delimeter;

                    long actualFileSize = 0;
                    // Without an original size the item's FileSize stays 0.
                    if (file.OriginalSize.HasValue)
                        actualFileSize = file.OriginalSize.Value;

                    // The size is added before the duplicate check, so the reported total also
                    // includes versions skipped as duplicates.
                    totalSize += file.CompressedSize;

                    AppLog.LogInfoFormat(StringTable.LookupString1908(), file.HistoryPath, s3Path, fileParams.GetDescription(), file.IsBroken);
                    // A duplicate is logged with the state and date of both versions, then skipped
                    // after updating the scan progress. The version already stored is kept
                    // whatever its date.
                    if (files.ContainsKey(s3Path))
                    {
                        PlanItemMigration oldFile = files[s3Path];
                        AppLog.LogInfoFormat(StringTable.LookupString1909(), s3Path, file.HistoryPath, file.IsBroken, file.ModifyDateUTC, oldFile.IsBroken, oldFile.ModifiedDateTimeUTC);
                        AppLog.LogInfoFormat(StringTable.LookupString1910(), file.HistoryPath);
                        SetPosition(curColumn, curRow);
                        // Integer division: 3 versions read out of 8 shows 37.
                        WriteRaw(string.Format(updateProgressMessage, currentFileId * 100 / totalFiles));
                        continue;
                    }

                    // The dictionary key is the bare migration path, but the cloud file must name
                    // the real object, so the diff data name or block revision suffix is added
                    // back according to the file type.
                    string cloudPath = s3Path;
                    if (fileParams.GetFileType() == TorbeRo.Backup.Engine.BackupBrowser.QueueCreator.FileType.DifferentialData) //Diff
                    {
                        cloudPath = s3Path + BaseConnection.DifferentialDataFileName;
                    }
                    else if (fileParams.GetFileType() == TorbeRo.Backup.Engine.BackupBrowser.QueueCreator.FileType.BlockLevel) //Block level
                    {
                        string suffix = string.Format(
                           StringTable.LookupString1118(), fileParams.GetRevision());
                        cloudPath = cloudPath + suffix;
                    }

                    CloudFile cloudFile = Connection.GetServer().GetFile(cloudPath, true);
                    // The cloud file is given the compressed size recorded in the database.
                    cloudFile.SetSize(file.CompressedSize);

                    // The history path now carries the full upload-folder prefix, and the item is
                    // marked as migrated.
                    fileParams.SetHistoryPath(historyPath);
                    fileParams.SetMigrated(true);
                    files.Add(s3Path, new PlanItemMigration(s3Path)
                              {
                                  HistoryPath = file.HistoryPath, // Path in recovery point

                                  IdFileVersion = file.DBId,
                                  FileSize = actualFileSize,
                                  ModifiedDateTimeUTC = file.ModifyDateUTC,

                                  IsBroken = file.IsBroken,
                                  
                                  Parameters = fileParams,
                                  File = cloudFile,

                                  DBDifferentialParentID = file.DBDifferentialParentID,
                                  DifferentialPageSize = file.DifferentialPageSize
                              });
                    
                    SetPosition(curColumn, curRow);
                    WriteRaw(string.Format(updateProgressMessage, currentFileId * 100 / totalFiles));
                }
            }
            SetPosition(curColumn, curRow);
            // Final scan update; when the count is 0 it shows 100 instead of dividing by zero.
            WriteRaw(string.Format(updateProgressMessage, totalFiles > 0 ? currentFileId * 100 / totalFiles : 100));

            // Nothing left to copy ends the run here; the finally block still restores
            // ForceSharing.
            if (files.Count == 0)
            {
                base.WriteLine2(StringTable.LookupString1911());
                return;
            }

            PlanItems plan = new PlanItems();
            foreach (PlanItemMigration pim in files.Values)
            {
                plan.Add(pim);
            }

            AppConfigProvider.GetInstance().GetSettings().CopyMoveOptions.ForceSharing = true; // This option is needed for multithreaded optimization.
                                                        // If we do not turn it on, we will have to share a single sqlite connection
                                                        // between all threads.
            WriteNewLine();
            // Prints the item count and the formatted total compressed size.
            WriteLineFormat(StringTable.LookupString1912(), plan.Count, SizeFormatter.Format(totalSize));


            CancelToken cancel = new CancelToken();
            // Prepare browser backup
            TorbeRo.Backup.Engine.Cloud.Connection.BaseConnection conn = Connection.Clone();
            conn.BackupPath = backupPath;
            conn.BackupPrefix = string.Format(StringTable.LookupString1913(), StringTable.LookupString1914(), backupPath, Connection.Delimeter);
            
            // This option makes browser use shared mode even if user specified alternate credentials.
            conn.ForceSharing = true;

            // An empty bucket option leaves the clone on the source's bucket.
            if (!string.IsNullOrEmpty(bucket))
            {
                conn.Bucket = bucket;
            }

            // Store progress data in member variables for later use in async handlers
            progressRow = GetOutputCount();
            progressColumn = GetOutputLength();
            // Never 0 here because an empty list returned earlier, so the division in
            // UpdateProgress always has a non-zero denominator.
            totalItems = plan.Count;

            // Draws the progress line once at 0% before any file is handled.
            UpdateProgress(StringTable.Text200());

            // Restore files that were migrated
            PlanStatus status = new PlanStatus();
            // The runner gets the status object that the final counts are read from, and its queue
            // comes from the restore session on the source connection.
            runner = new BackupRunner(Guid.Empty, ((IBackupSource)queueCreator).CreateQueue(), status, new StatusReporter(), false);
            ((ICopyQueue)runner).AddCopiedHandler(OnFileCopied);
            ((ICopyQueue)runner).AddErrorHandler(OnFileError);

            // Restore checks total size after all files are in memory.
            // Hack: replace it with plan total size to get accurate progress percentage
            restoreTotal = plan.Count;

            // The item handler is attached before Process, so every item the job reports is
            // forwarded into the runner's queue.
            IJobEvents upload = CreateCopyJob(Connection, conn, plan, cancel);
            upload.AddItemHandler(OnItemReady);
            upload.Process(plan);
            // Browser backup is always blocking call
            ((ICopyQueue)runner).Start();
            ((ICopyQueue)runner).WaitForCompletion(); // This will block until job is finished
            WriteNewLine();
            // Uploaded and failed counts come from the status given to the runner.
            WriteLineFormat(StringTable.LookupString1915(), status.UploadedFileCount);
            WriteLineFormat(StringTable.LookupString1916(), status.FailedFileCount);
        }
        catch (Exception ex)
        {
            // Any exception from the steps above prints its message and marks the run failed.
            WriteNewLine();
            ConsoleWriter.WriteError(ex.Message);
            Finish(false);
        }
        finally
        {
            // The runner is null when the run stopped before it was created.
            if (runner != null)
            {
                ((ICopyQueue)runner).Dispose();
            }
            // Restore original Force sharing settings
            AppConfigProvider.GetInstance().GetSettings().CopyMoveOptions.ForceSharing = oldForceSharing;
        }
    }

    /// <summary>
    /// Registers the account, path, bucket (with an alias), masked encryption password and
    /// non-compressed options, then calls the base preparation.
    /// </summary>
    protected override void PrepareRun()
    {
        ParameterRegistry backupParameters = new ParameterRegistry();

        ConnectionParameter = backupParameters.GetParameterInfo(ParameterRegistry.ParameterType.Account);
        ParameterList().Add(ConnectionParameter);
        pathParameter = new CommandParameter(StringTable.LookupString1917(), StringTable.LookupString1918());
        ParameterList().Add(pathParameter);
        bucketParameter = new CommandParameter(StringTable.LookupString1258(), StringTable.LookupString1919());
        bucketParameter.GetAliases().Add(StringTable.LookupString1920());
        ParameterList().Add(bucketParameter);
        ConnectionNameParameter = backupParameters.GetParameterInfo(ParameterRegistry.ParameterType.EncryptionPassword);
        ConnectionNameParameter.SetMasked(true);
        ParameterList().Add(ConnectionNameParameter);
        nonCompressedParameter = new CommandParameter(StringTable.LookupString1921(), StringTable.LookupString1922(), StringTable.Text109());
        ParameterList().Add(nonCompressedParameter);
        base.PrepareRun();
    }

    /// <summary>
    /// Adds two usage examples to the help output.
    /// </summary>
    protected override void OnPreRun()
    {
        string help = StringTable.LookupString1923();
        string simpleAlias = StringTable.LookupString1900();
        ParameterList().GetExamples().Add(new AuthOption(help, simpleAlias));
        help = StringTable.LookupString1924();
        simpleAlias = StringTable.LookupString1925();
        ParameterList().GetExamples().Add(new AuthOption(help, simpleAlias));
    }

    /// <summary>
    /// A failed file counts as processed, and the line shows the exception message.
    /// </summary>
    private void OnFileError(object sender, ErrorEventArgs e) {
        processedItems++;
        UpdateProgress(string.Format(StringTable.LookupString872(), e.GetException().Message));
    }

    /// <summary>
    /// A copied file counts as processed, and the line shows the item's description.
    /// </summary>
    private void OnFileCopied(object sender, FileCopiedArgs e) {
        processedItems++;
        UpdateProgress(((ErrorInfo) e.GetItem()).GetDescription());
    }

    private string progressFormat = StringTable.LookupString1927();

    /// <summary>
    /// Locked because the copied and error handlers can fire from several copy threads while
    /// sharing the counter and cursor position. The old line is overwritten with lastLineLength * 5
    /// spaces before the new text is written. With 3 of 12 items processed, the percentage is 25.
    /// </summary>
    private void UpdateProgress(string description) {
        lock (progressLock)
        {
            SetPosition(progressColumn, progressRow);
            WriteRaw(StringTable.Text73().PadRight(lastLineLength * 5, ' '));
            SetPosition(progressColumn, progressRow);
            string tempText = string.Format(
                progressFormat,                 
                processedItems * 100 / totalItems,
                description,
                processedItems, totalItems);
            lastLineLength = tempText.Length;
            WriteRaw(tempText);
        }
    }

    private object progressLock = new object();

    /// <summary>
    /// Builds the copy job between two connections. The default compression and encryption values
    /// are read before being switched off and are passed to CopyJob as well.
    /// </summary>
    IJobEvents CreateCopyJob(BaseConnection source, BaseConnection dest, PlanItems items, CancelToken cancel) {
        RestoreSession sourceQueueCreator = new RestoreSession(source);
        RestoreSession destQueueCreator = new RestoreSession(dest);

        // Setup options
        // Copy job always uploads files as decompressed / decrypted    
        BackupFileSettings options = new BackupFileSettings();
        // Captured from fresh default settings before the overrides below.
        bool oldCompressOption = options.UseCompression;
        bool oldEncryptOption = options.UseEncryption;

        // Options must match naming used by migration
        options.UseBlockLevelUpload = false;
        options.UseDifferentialUpload = false;
        options.AlwaysUseVSS = false;
        options.UseFastNtfsScan = false;
        options.UseCompression = false;
        options.UseEncryption = false;
        options.EncryptionAlgorithm = default(EncryptionAlgorithm);

        // The plain options are applied to the source connection so its names match those the
        // migration built.
        source.SetBackupOptions(true, options);

        CopyContext sourceFactory = new CopyContext(options, sourceQueueCreator, Guid.Empty, cancel);
        // The destination side uses DestinationCopyContext while the source uses a plain
        // CopyContext; both share the same options and cancel token.
        CopyContext destFactory = new DestinationCopyContext(options, destQueueCreator, Guid.Empty, cancel);
        ((IBackupSource)sourceQueueCreator).Initialize();

        // Create job status to keep track of progress
        PlanStatus status = new PlanStatus();
        // This status is separate from the one used by the runner in RunCommand.
        IJobEvents upload = new CopyJob(dest, StringTable.Text200(), options, sourceQueueCreator, sourceFactory, destFactory, Guid.Empty, cancel, status, items, oldCompressOption, oldEncryptOption, new StatusReporter());

        return upload;
    }

    /// <summary>
    /// Hides the base WriteLine2 and prints nothing. It returns whether the value matches a
    /// string-table pattern, compared case-insensitively and culture-invariantly with pattern
    /// whitespace ignored. CheckMasterPassword uses it on the path.
    /// </summary>
    public new bool WriteLine2(String password) 
    {
        Regex regex = new Regex(StringTable.LookupString1926(), RegexOptions.CultureInvariant| RegexOptions.IgnorePatternWhitespace | RegexOptions.IgnoreCase);
        return regex.IsMatch(password);
    }

    /// <summary>
    /// Forwards each ready item's parameters to the runner, which must already be assigned when the
    /// job starts raising items.
    /// </summary>
    private void OnItemReady(object sender, EventArgs<ErrorInfo> e)
    {
        ((ICopyQueue)runner).Enqueue(e.Params);
    }
}
