/*
 * Builds a detailed report for one finished backup run, writes it to a temporary file and uploads
 * that file to the plan's storage, returning a link or storage path to it. UploadDetailedReport is
 * the entry point: it picks the connection, calls GenerateReportJson when the JSON feature flag is
 * on or GenerateReport otherwise, then sends the file through an ArchiveWriter and a
 * DefaultUploadJob. GenerateReport writes XML from the archive history when the plan is an archive
 * plan, or falls back to GenerateReportOldEngine, which reads operation records logged since the
 * run started. Both XML paths turn their XML into the final report with the backup_detailed_report
 * XSLT resource. The nested DataContract classes give the shape of the JSON report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.QueueCreator;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Cloud.Operation;
using TorbeRo.Backup.Engine.DBUtils;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.Properties;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Backup.Engine.Utils.Report;
using TorbeRo.Base;
using TorbeRo.Base.StreamImpl;

/// <summary>
/// Holds references to one run's plan, status, settings and history, all supplied by the
/// constructor. Besides writing the report, UploadDetailedReport changes two shared objects: it
/// adds the report size to _backupStatus.UploadedFileSize, or adds a failed report item to
/// _filesHandler.BackupItems.
/// </summary>
public class ReportWriter
{
    /// <summary>
    /// Fields common to every JSON report. The Order values group the members: identity and timing
    /// are 1–7, Error is 999 and the file lists are 1001 and up. This leaves room for derived
    /// classes to number their own members in between.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportBaseJson
    {
        [DataMember(Order = 1)]
        public string PlanName { get; set; }

        [DataMember(Order = 2)]
        public string ComputerName { get; set; }

        [DataMember(Order = 3)]
        public string BuildVersion { get; set; }

        [DataMember(Order = 4)]
        public string DateStart { get; set; }

        [DataMember(Order = 5)]
        public string Duration { get; set; }

        [DataMember(Order = 6)]
        public string Result { get; set; }

        [DataMember(Order = 7)]
        public string AccountName { get; set; }

        /// <summary>
        /// Holds the run status error text, or an empty string when the status has no error.
        /// </summary>
        [DataMember(Order = 999)]
        public string Error { get; set; }

        /// <summary>
        /// Filled with records that carry a message but are neither clean uploads nor deletes.
        /// </summary>
        [DataMember(Order = 1003)]
        public List<ReportInfoErrorJson> FilesFailed { get; set; }
    }

    /// <summary>
    /// The JSON shape that GenerateReportJson fills. It adds the plan's option flags as text, the
    /// scan and copy totals, and the copied and purged file lists.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportUploadJson : ReportBaseJson
    {
        [DataMember(Order = 10)]
        public string Encryption { get; set; }

        [DataMember(Order = 11)]
        public string FileNameEncryption { get; set; }

        [DataMember(Order = 12)]
        public string Compression { get; set; }

        [DataMember(Order = 100)]
        public int FilesScanned { get; set; }

        [DataMember(Order = 101)]
        public long DataScanned { get; set; }

        [DataMember(Order = 103)]
        public long DataToBackup { get; set; }

        [DataMember(Order = 104)]
        public long DataCopied { get; set; }

        [DataMember(Order = 1001)]
        public List<ReportInfoJson> FilesCopied { get; set; }

        [DataMember(Order = 1002)]
        public List<ReportInfoJson> FilesPurged { get; set; }
    }

    /// <summary>
    /// Restore-side report shape. It shares the base fields and adds restore totals and a
    /// copied-file list.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportDownloadJson : ReportBaseJson
    {
        [DataMember(Order = 104)]
        public long DataToRestore { get; set; }

        [DataMember(Order = 106)]
        public long DataCopied { get; set; }

        [DataMember(Order = 1001)]
        public List<ReportInfoJson> FilesCopied { get; set; }
    }

    /// <summary>
    /// One file in a report list, holding the record's path and its FileSize value.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportInfoJson
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public long Size { get; set; }
    }

    /// <summary>
    /// A file entry that also carries the message logged for that file.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportInfoErrorJson : ReportInfoJson
    {
        [DataMember]
        public string Error { get; set; }
    }

    /// <summary>
    /// A file entry that carries a day count as text, matching the days-left value the XML report
    /// writes for retention-delay files.
    /// </summary>
    [Serializable]
    [DataContract]
    [Obfuscation]
    public class ReportInfoDelayFileJson : ReportInfoJson
    {
        [DataMember]
        public string Days { get; set; }
    }

    /// <summary>
    /// Files held back by retention. Only GenerateReportOldEngine lists them, and it skips that
    /// section when this is null.
    /// </summary>
    private readonly List<RetentionEntry> _retentionDelayFiles;
    /// <summary>
    /// Passed to every upload pipeline object created in UploadDetailedReport so the report upload
    /// can be cancelled with the run.
    /// </summary>
    private readonly CancelState2 _backupCanceler;

    private Plan _backupPlan;
    private BackupJob2 _backupSettings;
    private PlanStatus _backupStatus;
    /// <summary>
    /// Handed on unchanged to the ArchiveWriter that queues the report file.
    /// </summary>
    private bool _isFileListSuspicious;
    /// <summary>
    /// Start of the run, compared with DateTime.Now for the duration, so it is expected in local
    /// time. It is also the lower bound for the history records read by the old-engine and JSON
    /// paths.
    /// </summary>
    private DateTime _backupStarted;

    /// <summary>
    /// Receives the report item when its upload does not complete.
    /// </summary>
    private ArchiveErrorContext _filesHandler;
    /// <summary>
    /// These delegates run only when an XML report is written, so the new and updated counts come
    /// from that moment, not from construction time.
    /// </summary>
    private readonly Func<int> _getNewFilesCount;
    private readonly Func<int> _getUpdatedFilesCount;

    /// <summary>
    /// Archive history for the run. When it is non-null and the plan is an archive plan,
    /// GenerateReport uses it instead of the operation records.
    /// </summary>
    private readonly ArchiveContext _history;

    /// <summary>
    /// Only stores the arguments and checks none of them. UploadDetailedReport dereferences
    /// _backupPlan before any null test, so a plan is required.
    /// </summary>
    public ReportWriter(List<RetentionEntry> retentionDelayFiles,
        CancelState2 backupCanceler, Plan backupPlan, PlanStatus backupStatus,
        BackupJob2 backupSettings, bool isFileListSuspicious, DateTime backupStarted,
        ArchiveErrorContext filesHandler,
        Func<int> newFilesCountFunc, Func<int> updatedFilesCountFunc, ArchiveContext history)
    {
        _retentionDelayFiles = retentionDelayFiles;
        _backupCanceler = backupCanceler;
        _backupPlan = backupPlan;
        _backupStatus = backupStatus;
        _isFileListSuspicious = isFileListSuspicious;
        _backupStarted = backupStarted;
        _backupSettings = backupSettings;
        _filesHandler = filesHandler;

        _getNewFilesCount = newFilesCountFunc;
        _getUpdatedFilesCount = updatedFilesCountFunc;

        _history = history;
    }

    /// <summary>
    /// Builds job settings for a connection other than the plan's own, as used for hybrid plans. It
    /// throws WrongBaseConnectionException for a restore-only connection; a null connection passes
    /// the check and reaches the BackupJob2 constructor. All the error, retry, schedule and offline
    /// switches are turned on.
    /// </summary>
    private BackupJob2 CreateBackupSettings(BaseConnection connection, bool isFileSystemReport = false)
    {
        if (connection != null && connection.IsRestoreOnly)
        {
            throw new WrongBaseConnectionException();
        }

        var result = new BackupJob2(connection, isFileSystemReport);
        result.UseExceptionExtensive = true;
        result.UseDeepErrors = true;
        result.UseErrorRetry = true;
        result.UseErrorResume = true;
        result.UseSchedule = true;
        result.UseForceOffline = true;
        result.UseErrorSilent = true;
        result.UseErrorReport = true;

        return result;
    }

    /// <summary>
    /// Returns an empty string when report generation is off, there is no connection, the
    /// connection lacks detailed-report support, file name encryption is on, status or settings are
    /// null, no queue item is produced, the upload does not complete, or an exception occurs.
    /// Otherwise it returns a signed link or a storage-prefixed cloud path.
    /// </summary>
    public string UploadDetailedReport()
    {
        var result = string.Empty;
        // Hybrid plans send the report to their hybrid connection, not to the main one.
        var connection = _backupPlan.IsHybrid()
            ? _backupPlan.GetActualHybridConnection()
            : _backupPlan.GetActualConnection();

        // Kept in UTC only to time this method for the resource-usage log line.
        var timer = DateTime.UtcNow;
        if (_backupPlan.Notification.GenerateReport 
            && connection != null && connection.IsSupportDetailedReport)
        {
            try
            {
                //Saving report
                string path = string.Empty;
                // With file name encryption on, or without status or settings, nothing is
                // generated or uploaded and the result stays empty.
                if (!_backupPlan.UseFileNameEncryption
                    && _backupStatus != null
                    && _backupSettings != null)
                {
                    BackupItemWithPath info = null;
                    // Path.GetTempFileName creates an empty file. The generator then fills that
                    // same path.
                    path = Path.GetTempFileName();
                    if (FeatureFlags.UseJsonReport())
                    {
                        GenerateReportJson(path);
                    }
                    else
                    {
                        GenerateReport(path);
                    }

                    // The same false value is used for the upload options and for the
                    // CloudPathRequest below, so the link is computed in the mode the report was
                    // uploaded with.
                    var isSimple = false;
                    // Report-specific upload options. Compression starts on and is turned off for
                    // the connection types tested below.
                    var settings = new BackupOptions
                    {
                        IsSimple = isSimple,
                        UseCompression = true
                    };

                    // Compression is turned off for file-system and Backblaze connections and for
                    // SG connections whose cloud type is Azure or AWS.
                    if (connection is FileSystemConnection)
                    {
                        settings.UseCompression = false;
                    }

                    if (connection is BackblazeConnection)
                    {
                        settings.UseCompression = false;
                    }

                    if (connection is SGConnection &&
                        CloudTypeMatcher.IsOneOf(((SGConnection)connection).SGCloudTypeValue, CloudType.SG_Azure, CloudType.SG_AWS))
                    {
                        settings.UseCompression = false;
                    }

                    // Only file-system connections also get encryption turned off here; other
                    // connections keep the BackupOptions default.
                    if (connection is FileSystemConnection)
                    {
                        settings.UseEncryption = false;
                    }

                    // Replaces the connection's options with the report options. The finally block
                    // puts the plan's own options back even if a later step throws.
                    connection.SetBackupOptions(false, settings);

                    // Sets the advanced option on the shared engine configuration instance so the
                    // report is not wrapped in a compression container. This method does not set
                    // it back.
                    EngineConfiguration.GetInstance().GetSettings().AdvancedOptions.UseCompressionContainer = false;

                    // Normally the run's own job settings are used. A hybrid plan gets fresh
                    // settings built for the hybrid connection, keeping the file-system-report
                    // flag.
                    var settingsSource = _backupSettings;

                    if (_backupPlan.IsHybrid())
                    {
                        settingsSource = CreateBackupSettings(connection, _backupSettings.IsFileSystemReport);
                    }

                    // One task context is shared by the ArchiveWriter and the DefaultUploadJob
                    // below, so the upload step works on the context the queueing step filled.
                    var transferStatus = new BackupTaskContext();
                    var reportDataSourceStatus = new BackupFileProcessor(settings, settingsSource, _backupPlan.ID, _backupCanceler);

                    // The ArchiveWriter turns the report file into a queue item. The handler must
                    // be attached before ProcessBackup so it can capture the item; if the event
                    // never fires, info stays null and nothing is uploaded.
                    BackupHistory bqmdt = new ArchiveWriter(settings, settingsSource, reportDataSourceStatus,
                        _backupPlan.ID, _isFileListSuspicious, _backupCanceler,
                        transferStatus, null, null);

                    using ((IDisposable) bqmdt)
                    {
                        bqmdt.BackupQueueProcessed += delegate (object sender, EventArgs<BackupOperation> args)
                        {
                            info = (BackupItemWithPath)args.Params;
                        };

                        bqmdt.ProcessBackup(path, _backupPlan.ID);
                    }

                    if (info != null)
                    {
                        // The upload runs with an empty plan id and a new PlanStatus, so its
                        // counters do not reach the run's status. The calls go in order:
                        // cancellator, process, complete, collect.
                        using (ArchiveErrorContext reportSingle = new DefaultUploadJob(System.Guid.Empty, settingsSource.IsSimple, new PlanStatus(), transferStatus, false))
                        {
                            reportSingle.SetCancellator(_backupCanceler);
                            reportSingle.ProcessBackup(info);
                            reportSingle.Complete();
                            reportSingle.CollectData();
                        }

                        // The item's own status decides the outcome after the upload job has been
                        // disposed.
                        if (info.GetOperationStatus() == OperationStatus.COMPLETED)
                        {
                            // Signed-URL connections give a direct link. Other connections resolve
                            // the item's cloud path and put the storage URL prefix in front of its
                            // last path.
                            if (connection.IsSupportSignedUrl)
                            {
                                result = info.GetLinkForLast();
                            }
                            else
                            {
                                var accessor = connection.GetCloudPath(new CloudPathRequest(info.GetCloudName(), info.CloudRootFolderOverride, isSimple, false, string.Empty, string.Empty, FileType.FileName, null));
                                result = StringTable.StorageUrlPrefix() + accessor.GetLastPath();
                            }

                            // Only a completed report adds its size to the run's uploaded total.
                            _backupStatus.UploadedFileSize += info.GetBackupSize();
                        }
                        else
                        {
                            // A report that did not complete joins the run's list of failed items.
                            _filesHandler.BackupItems.Add(info);
                        }
                    }

                    // Removes the local temporary report once the upload attempt has finished.
                    if (FileOps.Exists(path))
                    {
                        FileOps.Delete(path);
                    }

                    // Logs elapsed time, peak paged memory and total CPU time of the process after
                    // the report work.
                    Process currentProcess = Process.GetCurrentProcess();
                    var totalProcessorTime = currentProcess.TotalProcessorTime;
                    var peakMem = currentProcess.PeakPagedMemorySize64;
                    Logger.InfoFormat(StringTable.GetString412(), SizeFormatter.FormatTimeDiff(DateTime.UtcNow.Subtract(timer)), SizeFormatter.FormatSizeReadable(peakMem), SizeFormatter.FormatTimeDiff(totalProcessorTime), LogContext.GenerateUsage());
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. The method returns whatever result held before
                // the failure.
                Logger.Error(StringTable.GetString413(), ex);
            }
            finally
            {
                // Puts back the plan's own options; simple mode is passed inverted, as in the
                // plan.
                if (connection != null)
                {
                    connection.SetBackupOptions(!_backupPlan.IsSimple, _backupPlan);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// On the archive path, this writes XML to an intermediate temp file and transforms it into
    /// reportFilePath with the detailed-report stylesheet, then deletes the intermediate file.
    /// Non-archive plans, or a null history, use the old-engine path instead.
    /// </summary>
    private void GenerateReport(string reportFilePath)
    {
        Logger.Info(StringTable.GetString414());
        if (_backupPlan.IsArchive && _history != null)
        {
            var reportFilePathXml = PathHelper.GetTempFileName();
            using (var textWriterXml = FileOps.GetStreamWriter(reportFilePathXml))
            {
                var xmlSettings = new XmlWriterSettings { Indent = true, IndentChars = StringTable.ReportIndent() };
                using (var writer = XmlWriter.Create(textWriterXml, xmlSettings))
                {
                    writer.WriteStartElement(StringTable.ReportRootElement());
                    Logger.Info(StringTable.GeneratingHeaderMessage());
                    // Backup and restore builds write the engine settings' product name; other
                    // builds write the string table's product name.
                    if (FeatureFlags.IsBackup() || FeatureFlags.IsRestore())
                    {
                        writer.WriteAttributeString(StringTable.ProductNameAttribute(), EngineSettings.ProductName);
                    }
                    else
                    {
                        writer.WriteAttributeString(StringTable.ProductNameAttribute(), StringTable.EngineProductName());
                    }

                    writer.WriteAttributeString(StringTable.PlanNameAttribute(), _backupPlan.Name);
                    writer.WriteAttributeString(StringTable.SimpleModeAttribute(), _backupPlan.IsSimple ? StringTable.TrueText() : StringTable.FalseText());
                    writer.WriteAttributeString(StringTable.DeltaModeAttribute(), _backupPlan.UseDifferentialUpload ? StringTable.TrueText() : StringTable.FalseText());
                    writer.WriteAttributeString(StringTable.EncryptionAttribute(), _backupPlan.UseEncryption ? StringTable.TrueText() : StringTable.FalseText());
                    writer.WriteAttributeString(StringTable.FileNameEncryptionAttribute(), _backupPlan.UseFileNameEncryption ? StringTable.TrueText() : StringTable.FalseText());
                    writer.WriteAttributeString(StringTable.CompressionAttribute(), _backupPlan.UseCompression ? StringTable.TrueText() : StringTable.FalseText());

                    // This path always names the plan's main connection, even for hybrid plans.
                    var destination = _backupPlan.GetActualConnection().DisplayName;
                    writer.WriteAttributeString(StringTable.DestinationAttribute(), destination);
                    writer.WriteAttributeString(StringTable.DateStartAttribute(), SizeFormatter.FormatLocalDateTimeToUtc(_backupStarted));
                    // The duration runs up to now. For example, a start at 10:00 and a report at
                    // 10:42 pass 42 minutes to FormatTimeDiff.
                    writer.WriteAttributeString(StringTable.DurationAttribute(), SizeFormatter.FormatTimeDiff(DateTime.Now.Subtract(_backupStarted)));

                    writer.WriteAttributeString(StringTable.ErrorAttribute(), _backupStatus.Error == null ? string.Empty : _backupStatus.Error.ToString());
                    writer.WriteAttributeString(StringTable.FilesPurgedAttribute(), _backupStatus.TotalDeletedFileCount.ToString());

                    // The new and updated counts come from the delegates at this moment.
                    writer.WriteAttributeString(StringTable.NewFilesAttribute(), _getNewFilesCount().ToString());
                    writer.WriteAttributeString(StringTable.FilesScannedAttribute(), _backupStatus.TotalScannedFileCount.ToString());
                    writer.WriteAttributeString(StringTable.DataScannedAttribute(), _backupStatus.TotalScannedFileSize.ToString());
                    writer.WriteAttributeString(StringTable.UpdatedFilesAttribute(), _getUpdatedFilesCount().ToString());
                    writer.WriteAttributeString(StringTable.DataToBackupAttribute(), _backupStatus.TotalDataSize.ToString());
                    writer.WriteAttributeString(StringTable.FilesCopiedAttribute(), _backupStatus.TotalUploadedFileCount.ToString());
                    writer.WriteAttributeString(StringTable.DataCopiedSizeAttribute(), _backupStatus.TotalUploadedFileSize.ToString());

                    // Writes one element per run error, with its priority type as an attribute and
                    // its text as CDATA.
                    if (_backupStatus.Errors != null && _backupStatus.Errors.Count > 0)
                    {
                        foreach (BaseError curError in _backupStatus.Errors)
                        {
                            writer.WriteStartElement(StringTable.GetString415());
                            writer.WriteAttributeString(StringTable.GetString415(), curError.GetErrorTypeStringByPriority());
                            writer.WriteCData(curError.ToString());
                            writer.WriteEndElement();
                        }
                    }

                    Logger.Info(StringTable.GeneratingFilesSectionMessage());
                    // Only ArchiveEntry items from the history become file elements, each with its
                    // size attribute and its name as CDATA. Other entry types are skipped.
                    foreach (LogEntry file in _history.GetEntries(false, false))
                    {
                        if (file is ArchiveEntry)
                        {
                            writer.WriteStartElement(StringTable.FileInFilesElement());
                            writer.WriteAttributeString(StringTable.FileInFilesElement(), ((ArchiveEntry)file).GetSize().ToString());
                            writer.WriteCData(((ArchiveSizeInfo)file).GetFileName());
                            writer.WriteEndElement();
                        }
                    }
                    
                    // Delete records become purged-file elements. Other records with a message
                    // become an error element holding the path and a nested element with the
                    // message. Records with neither are skipped.
                    foreach (Record curLogFile in ReportWriter2.GetLogs(_history))
                    {
                        if (curLogFile.OperationType == OperationTypes.Delete)
                        {
                            writer.WriteStartElement(StringTable.PurgedFileElement());
                            writer.WriteAttributeString(StringTable.FileInFilesElement(), curLogFile.FileSize.ToString());
                            writer.WriteCData(curLogFile.FilePath);
                            writer.WriteEndElement();
                        }
                        else if (!string.IsNullOrEmpty(curLogFile.Message))
                        {
                            try
                            {
                                writer.WriteStartElement(StringTable.FileInErrorsElement());
                                writer.WriteCData(curLogFile.FilePath);
                                writer.WriteStartElement(StringTable.FileErrorElement());
                                writer.WriteCData(curLogFile.Message);
                                writer.WriteEndElement();
                                writer.WriteEndElement();
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(StringTable.LoggingFailedMessage() + curLogFile.Message, ex);
                            }
                        }
                    }
                    writer.WriteEndElement();// backupHtmlReport
                    writer.Flush();
                }
            }

            // Reads the intermediate XML back with DTD processing prohibited, loads the stylesheet
            // from the resource, and writes the transformed output to reportFilePath.
            using (var reader = new XmlTextReader(reportFilePathXml))
            {
                reader.DtdProcessing = DtdProcessing.Prohibit;
                var transform = new XslCompiledTransform();
                using (var sr = new StringReader(Resources.backup_detailed_report))
                {
                    using (var xr = XmlReader.Create(sr))
                    {
                        transform.Load(xr);
                        using (var textWriter = FileOps.GetStreamWriter(reportFilePath))
                        {
                            var xpathDocument = new XPathDocument(reader);
                            var xpathNavigable = xpathDocument.CreateNavigator();
                            var arguments = new XsltArgumentList();
                            transform.Transform(xpathNavigable, arguments, textWriter);
                        }
                    }
                }
            }

            // Removes the intermediate XML file after the transform has written the report.
            Logger.Info(StringTable.GetString416());
            if (FileOps.Exists(reportFilePathXml))
            {
                FileOps.Delete(reportFilePathXml);
            }
        }
        else
        {
            GenerateReportOldEngine(reportFilePath);
        }
    }

    /// <summary>
    /// Builds the same XML layout as GenerateReport, but in memory from operation records of all
    /// types logged for this plan since _backupStarted. It adds retention-delay files, then applies
    /// the same stylesheet into reportFilePath.
    /// </summary>
    private void GenerateReportOldEngine(string reportFilePath)
    {
        Logger.InfoFormat(StringTable.OldStyleReportMessage(), reportFilePath);
        var historyRecords = ReportWriter2.GetOperationRecords(_backupPlan.ID, OperationTypes.All,
            false, true, false, _backupStarted, null);

        var xmlSettings = new XmlWriterSettings { Indent = true, IndentChars = StringTable.ReportIndent() };
        using (var txtWriterMemory = new StringWriter())
        {
            using (var writerMemory = XmlWriter.Create(txtWriterMemory, xmlSettings))
            {
                writerMemory.WriteStartElement(StringTable.ReportRootElement());
                Logger.Info(StringTable.GeneratingHeaderMessage());
                if (FeatureFlags.IsBackup() || FeatureFlags.IsRestore())
                {
                    writerMemory.WriteAttributeString(StringTable.ProductNameAttribute(), EngineSettings.ProductName);
                }
                else
                {
                    writerMemory.WriteAttributeString(StringTable.ProductNameAttribute(), StringTable.EngineProductName());
                }

                writerMemory.WriteAttributeString(StringTable.PlanNameAttribute(), _backupPlan.Name);
                writerMemory.WriteAttributeString(StringTable.SimpleModeAttribute(), _backupPlan.IsSimple ? StringTable.TrueText() : StringTable.FalseText());
                writerMemory.WriteAttributeString(StringTable.DeltaModeAttribute(), _backupPlan.UseDifferentialUpload ? StringTable.TrueText() : StringTable.FalseText());
                writerMemory.WriteAttributeString(StringTable.EncryptionAttribute(), _backupPlan.UseEncryption ? StringTable.TrueText() : StringTable.FalseText());
                writerMemory.WriteAttributeString(StringTable.FileNameEncryptionAttribute(), _backupPlan.UseFileNameEncryption ? StringTable.TrueText() : StringTable.FalseText());
                writerMemory.WriteAttributeString(StringTable.CompressionAttribute(), _backupPlan.UseCompression ? StringTable.TrueText() : StringTable.FalseText());

                // For a hybrid plan with a hybrid connection, the report names that connection and
                // keeps only records whose DestinationId matches it. The id is looked up in the
                // history catalog, or in the SQLite utility for the main connection when the
                // catalog is not a BackupCatalog.
                var destination = _backupPlan.GetActualConnection().DisplayName;
                //As in reports HybridStorage should be selected by Storage field
                if (_backupPlan.IsHybrid() && _backupPlan.GetActualHybridConnection() != null)
                {
                    destination = _backupPlan.GetActualHybridConnection().DisplayName;
                    var util = ReportWriter2.GetHistory() as BackupCatalog
                               ?? SqliteDatabaseAccessor.GetDatabaseUtil(_backupPlan.GetActualConnection(), false);
                    var destinationId = util.GetDestinationId(_backupPlan.GetActualHybridConnection());
                    historyRecords = historyRecords.Where(r => r.DestinationId == destinationId).ToList();
                }
                writerMemory.WriteAttributeString(StringTable.DestinationAttribute(), destination);
                writerMemory.WriteAttributeString(StringTable.DateStartAttribute(), SizeFormatter.FormatLocalDateTimeToUtc(_backupStarted));
                writerMemory.WriteAttributeString(StringTable.DurationAttribute(), SizeFormatter.FormatTimeDiff(DateTime.Now.Subtract(_backupStarted)));

                writerMemory.WriteAttributeString(StringTable.ErrorAttribute(), _backupStatus.Error == null ? string.Empty : _backupStatus.Error.ToString());
                writerMemory.WriteAttributeString(StringTable.FilesPurgedAttribute(), _backupStatus.TotalDeletedFileCount.ToString());

                writerMemory.WriteAttributeString(StringTable.NewFilesAttribute(), _getNewFilesCount().ToString());
                writerMemory.WriteAttributeString(StringTable.FilesScannedAttribute(), _backupStatus.TotalScannedFileCount.ToString());
                writerMemory.WriteAttributeString(StringTable.DataScannedAttribute(), _backupStatus.TotalScannedFileSize.ToString());
                writerMemory.WriteAttributeString(StringTable.UpdatedFilesAttribute(), _getUpdatedFilesCount().ToString());
                writerMemory.WriteAttributeString(StringTable.DataToBackupAttribute(), _backupStatus.TotalDataSize.ToString());
                writerMemory.WriteAttributeString(StringTable.FilesCopiedAttribute(), _backupStatus.TotalUploadedFileCount.ToString());
                writerMemory.WriteAttributeString(StringTable.DataCopiedSizeAttribute(), _backupStatus.TotalUploadedFileSize.ToString());

                if (_backupStatus.Errors != null && _backupStatus.Errors.Count > 0)
                {
                    foreach (BaseError curError in _backupStatus.Errors)
                    {
                        writerMemory.WriteStartElement(StringTable.GetString415());
                        writerMemory.WriteAttributeString(StringTable.GetString415(), curError.GetErrorTypeStringByPriority());
                        writerMemory.WriteCData(curError.ToString());
                        writerMemory.WriteEndElement();
                    }
                }

                Logger.Info(StringTable.GeneratingFilesSectionMessage());
                // Each record goes into exactly one branch. An upload with no message is a copied
                // file. A delete is purged, even if it has a message. Any other record with a
                // message is an error; for example, an upload that logged a message lands in the
                // errors section.
                foreach (Record curLogFile in historyRecords)
                {
                    if (curLogFile.OperationType == OperationTypes.Upload && string.IsNullOrEmpty(curLogFile.Message))
                    {
                        writerMemory.WriteStartElement(StringTable.FileInFilesElement());
                        writerMemory.WriteAttributeString(StringTable.FileInFilesElement(), curLogFile.FileSize.ToString());
                        writerMemory.WriteCData(curLogFile.FilePath);

                        writerMemory.WriteEndElement();
                    }
                    else if (curLogFile.OperationType == OperationTypes.Delete)
                    {
                        writerMemory.WriteStartElement(StringTable.PurgedFileElement());
                        writerMemory.WriteAttributeString(StringTable.FileInFilesElement(), curLogFile.FileSize.ToString());
                        writerMemory.WriteCData(curLogFile.FilePath);
                        writerMemory.WriteEndElement();
                    }
                    else if (!string.IsNullOrEmpty(curLogFile.Message))
                    {
                        try
                        {
                            writerMemory.WriteStartElement(StringTable.FileInErrorsElement());
                            writerMemory.WriteCData(curLogFile.FilePath);

                            writerMemory.WriteStartElement(StringTable.FileErrorElement());
                            writerMemory.WriteCData(curLogFile.Message);
                            writerMemory.WriteEndElement();

                            writerMemory.WriteEndElement();
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(StringTable.LoggingFailedMessage() + curLogFile.Message, ex);
                        }
                    }
                }
                // Each retention-delay file is written with its size, its days left under the
                // plan's ActualRetentionDelay, and its file name as CDATA.
                if (_retentionDelayFiles != null)
                {
                    foreach (var curLogFile in _retentionDelayFiles)
                    {
                        writerMemory.WriteStartElement(StringTable.RetentionDelayElement());
                        writerMemory.WriteAttributeString(StringTable.FileInFilesElement(), curLogFile.GetSize().ToString());
                        writerMemory.WriteAttributeString(StringTable.RetentionDelayElement(), curLogFile.GetDaysLeft(_backupPlan.ActualRetentionDelay).ToString());
                        writerMemory.WriteCData(curLogFile.GetFileName());

                        writerMemory.WriteEndElement();
                    }
                }
                writerMemory.WriteEndElement();// backupHtmlReport
                writerMemory.Flush();
            }
            Logger.Info(StringTable.GetString416());

            // The in-memory XML is read back from the StringWriter's text as the transform input.
            var stringReader = new StringReader(txtWriterMemory.ToString());

            var transform = new XslCompiledTransform();
            using (var sr = new StringReader(Resources.backup_detailed_report))
            {
                using (var xr = XmlReader.Create(sr))
                {
                    transform.Load(xr);
                    using (var textWriter = FileOps.GetStreamWriter(reportFilePath))
                    {
                        var xpathDocument = new XPathDocument(stringReader);
                        var xpathNavigable = xpathDocument.CreateNavigator();
                        var arguments = new XsltArgumentList();
                        transform.Transform(xpathNavigable, arguments, textWriter);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills a ReportUploadJson from the plan and run status, sorts the same operation records as
    /// the old engine into copied, purged and failed lists, and writes the serialized text to
    /// reportFilePath. File.WriteAllText replaces the temp file's contents.
    /// </summary>
    private void GenerateReportJson(string reportFilePath)
    {
        Logger.DebugFormat(StringTable.GeneratingJsonReportMessage());
        var reportData = new ReportUploadJson
        {
            PlanName = _backupPlan.Name,
            ComputerName = Environment.MachineName,
            BuildVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
            Encryption = _backupPlan.UseEncryption ? StringTable.JsonTrueText() : StringTable.JsonFalseText(),
            FileNameEncryption = _backupPlan.UseFileNameEncryption ? StringTable.JsonTrueText() : StringTable.JsonFalseText(),
            Compression = _backupPlan.UseCompression ? StringTable.JsonTrueText() : StringTable.JsonFalseText(),
            DateStart = SizeFormatter.FormatLocalDateTimeToUtc(_backupStarted),
            Duration = SizeFormatter.FormatTimeDiff(DateTime.Now.Subtract(_backupStarted)),
            Error = _backupStatus.Error == null ? string.Empty : _backupStatus.Error.ToString(),
            Result = _backupStatus.Mode.ToString(),
            FilesScanned = _backupStatus.TotalScannedFileCount,
            DataScanned = _backupStatus.TotalScannedFileSize,
            DataToBackup = _backupStatus.TotalDataSize,
            DataCopied = _backupStatus.TotalUploadedFileSize,
            FilesCopied = new List<ReportInfoJson>(),
            FilesFailed = new List<ReportInfoErrorJson>(),
            FilesPurged = new List<ReportInfoJson>()
        };

        var historyRecords = ReportWriter2.GetOperationRecords(_backupPlan.ID, OperationTypes.All,
            false, true, false, _backupStarted, null);
        // The hybrid rule matches the old engine: the hybrid connection's display name is used and
        // the records are filtered to its destination id. Here the name goes into AccountName.
        var destination = _backupPlan.GetActualConnection().DisplayName;
        //As in reports HybridStorage should be selected by Storage field
        if (_backupPlan.IsHybrid() && _backupPlan.GetActualHybridConnection() != null)
        {
            destination = _backupPlan.GetActualHybridConnection().DisplayName;
            var util = ReportWriter2.GetHistory() as BackupCatalog
                       ?? SqliteDatabaseAccessor.GetDatabaseUtil(_backupPlan.GetActualConnection(), false);
            var destinationId = util.GetDestinationId(_backupPlan.GetActualHybridConnection());
            historyRecords = historyRecords.Where(r => r.DestinationId == destinationId).ToList();
        }
        reportData.AccountName = destination;
        // Records are sorted as in GenerateReportOldEngine. Records with no message that are
        // neither uploads nor deletes are left out.
        foreach (Record curLogFile in historyRecords)
        {
            if (curLogFile.OperationType == OperationTypes.Upload && string.IsNullOrEmpty(curLogFile.Message))
            {
                reportData.FilesCopied.Add(new ReportInfoJson
                {
                    FileName = curLogFile.FilePath,
                    Size = curLogFile.FileSize
                });
            }
            else if (curLogFile.OperationType == OperationTypes.Delete)
            {
                reportData.FilesPurged.Add(new ReportInfoErrorJson
                {
                    FileName = curLogFile.FilePath,
                    Size = curLogFile.FileSize
                });
            }
            else if (!string.IsNullOrEmpty(curLogFile.Message))
            {
                reportData.FilesFailed.Add(new ReportInfoErrorJson
                {
                    FileName = curLogFile.FilePath,
                    Size = curLogFile.FileSize,
                    Error = curLogFile.Message
                });
            }
        }

        Logger.Info(StringTable.GetString417());
        // The serialized text of the whole report object is written out in one call.
        var result = JsonSerializer<ReportUploadJson>.Serialize(reportData, false);
        File.WriteAllText(reportFilePath, result);
    }
}
