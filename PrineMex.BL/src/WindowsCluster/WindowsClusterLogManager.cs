/*
 * Collects Windows cluster event logs from one cluster node and stores them, linked to the Hyper-V
 * guest and the source and destination cluster nodes named in each message. ScanWindowsClusterLogs
 * puts the node in _scannedWindowsClusterNode, resolves its asset, checks that it is a cluster
 * node, asks the client for logs since the stored last scan date, and passes the result to
 * SaveWindowsClusterLogsOfAsset. That method stamps each log with cluster and node ids and links
 * it to a shared message row. It splits the message on single quotes into names and resolves them,
 * dropping logs the repository reports as already stored. It then replaces the node's collection
 * errors, adds the kept logs and rewrites per-guest last-scan records. The remaining public
 * methods hand queries and deletions straight to the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.WindowsCluster;
using PrineMex.IBL;
using PrineMex.IBL.HyperV;
using PrineMex.IBL.WindowsCluster;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.WindowsCluster;
using PrineMex.ISA.WindowsCluster;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.WindowsCluster;

[System.CLSCompliant(false)]
public class WindowsClusterLogManager : IWindowsClusterLogManager
{
    private readonly IWindowsClusterLogRepository _windowsClusterLogRepository;

    private readonly IWindowsClusterLogClient _windowsClusterLogClient;

    private readonly IAssetErrorManager _assetErrorManager;

    private readonly IWindowsClusterNodeManager _windowsClusterNodeManager;

    /// <summary>
    /// Instance state that carries the node between calls: ScanWindowsClusterLogs must set it
    /// before GetScannedWindowsClusterNodeAsset reads it.
    /// </summary>
    private WindowsClusterNode? _scannedWindowsClusterNode;

    private readonly INtlogMessageManager _ntLogMessageManager;

    private readonly IHyperVGuestManager _hyperVGuestManager;

    private readonly IAssetManager _assetManager;

    private readonly IDbContextFactory _dbContextFactory;

    private readonly LogHelper _logHelper;

    private readonly ILastScanRepository _lastScanRepository;

    private readonly IDateTimeService _dateTimeService;

    public WindowsClusterLogManager(IWindowsClusterLogClient windowsClusterLogClient,
        IWindowsClusterLogRepository windowsClusterLogRepository, IAssetErrorManager assetErrorManager,
        IWindowsClusterNodeManager windowsClusterNodeManager, INtlogMessageManager ntLogMessageManager,
        IHyperVGuestManager hyperVGuestManager, IAssetManager assetManager, IDbContextFactory dbContextFactory, ILastScanRepository lastScanRepository, IDateTimeService dateTimeService)
    {
        _windowsClusterLogRepository =
            windowsClusterLogRepository ?? throw new ArgumentNullException(nameof(windowsClusterLogRepository));
        _windowsClusterLogClient =
            windowsClusterLogClient ?? throw new ArgumentNullException(nameof(windowsClusterLogClient));
        _assetErrorManager = assetErrorManager ?? throw new ArgumentNullException(nameof(assetErrorManager));
        _windowsClusterNodeManager =
            windowsClusterNodeManager ?? throw new ArgumentNullException(nameof(windowsClusterNodeManager));
        _ntLogMessageManager = ntLogMessageManager ?? throw new ArgumentNullException(nameof(ntLogMessageManager));
        _hyperVGuestManager = hyperVGuestManager ?? throw new ArgumentNullException(nameof(hyperVGuestManager));
        _assetManager = assetManager ?? throw new ArgumentNullException(nameof(assetManager));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        // Built here rather than injected; its per-EventId answers decide the action, whether the
        // scanned node id is cleared, and whether source and destination nodes are resolved.
        _logHelper = new LogHelper();
        _lastScanRepository = lastScanRepository ?? throw new ArgumentNullException(nameof(lastScanRepository));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    /// <summary>
    /// Returns without saving anything when no cluster node matches the asset id or the scan result
    /// is null. Logs are changed in place: ids are set, NtlogMessage is cleared and EventMessageId
    /// is set. Logs for which SaveLogMessageWithId returns false are removed from the result before
    /// anything is added.
    /// </summary>
    public void SaveWindowsClusterLogsOfAsset(WindowsClusterLogScanResult? windowsClusterLogs,
        int windowsClusterNodeAssetId, IDbContext dbContext, DateTime startCurrentWindowsClusterLogsScan)
    {
        using var context = new ContextManager(_dbContextFactory, dbContext);
        string? logMessage;
        
        var windowsClusterNode =
            _windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(windowsClusterNodeAssetId, context.Context);

        if (windowsClusterNode == null || windowsClusterLogs == null) return;

        var logsToRemove = new List<WindowsClusterLog>();

        foreach (var windowsClusterLog in windowsClusterLogs.Logs)
        {
            windowsClusterLog.WindowsClusterId = windowsClusterNode.WindowsClusterId;
            windowsClusterLog.WindowsClusterNodeScannedId = windowsClusterNode.Id;

            // A default DateTime means the client left LastChanged unset; database time is used so
            // that the age cut-off in RemoveOlderThanAndSave still applies.
            if (windowsClusterLog.LastChanged == default) windowsClusterLog.LastChanged = _dateTimeService.GetDatabaseDateTime();

            logMessage = string.Empty;

            // Text from the attached message row wins over raw MessageContent; when both are
            // missing the log is kept with no EventMessageId and no name parsing.
            if (windowsClusterLog.NtlogMessage?.Message != null)
                logMessage = windowsClusterLog.NtlogMessage.Message;
            else if (windowsClusterLog.MessageContent != null) logMessage = windowsClusterLog.MessageContent;

            if (string.IsNullOrEmpty(logMessage) == false)
            {
                // The message row is fetched or created first so it has an Id, which
                // SaveLogMessageAndResources uses to find the last log with the same message.
                // Parsing gets the lowercased text.
                var messageToSave = _ntLogMessageManager.GetOrCreateNtLogMessage(logMessage);
                var save = SaveLogMessageWithId(windowsClusterNode, context.Context, windowsClusterLog,
                    MyStrings.LCase(logMessage), messageToSave);

                if (save == false)
                {
                    // Removal waits until after the loop because the loop is still enumerating
                    // Logs.
                    logsToRemove.Add(windowsClusterLog);
                    continue;
                }

                messageToSave = _ntLogMessageManager.GetOrCreateNtLogMessage(logMessage);
                // The navigation is dropped so the log points to its message only through
                // EventMessageId when it is added.
                windowsClusterLog.NtlogMessage = null;
                windowsClusterLog.EventMessageId = messageToSave.Id;
            }
        }

        foreach (var windowsClusterLog in logsToRemove) windowsClusterLogs.Logs.Remove(windowsClusterLog);

        // Runs after filtering, so only kept logs are added and only their guests get last-scan
        // records.
        SaveAuxiliaryScanData(windowsClusterNode, windowsClusterLogs, dbContext, startCurrentWindowsClusterLogsScan);
        
        context.SaveChanges();
    }

    /// <summary>
    /// Returns without scanning when the node is null, its asset is not found by AssetUnique, or
    /// that asset has no cluster node row. The client is given the FQDN, or the IP address when the
    /// FQDN is empty, plus the last stored scan date for this cluster and node.
    /// </summary>
    public void ScanWindowsClusterLogs(List<SystemCredential> credentials, WindowsClusterNode? windowsClusterNode,
        DateTime startCurrentWindowsClusterLogsScan, IDbContext dbContext)
    {
        if (windowsClusterNode == null) return;

        using var context = new ContextManager(_dbContextFactory, dbContext);

        // Must be set before the asset lookup below; the node's Asset navigation has to be loaded,
        // since it is read for AssetUnique.
        _scannedWindowsClusterNode = windowsClusterNode;

        var asset = GetScannedWindowsClusterNodeAsset(context.Context);

        if (asset == null) return;

        if (IsAssetWindowsClusterNode(asset, context.Context) == false) return;

        var lastScanDate = _windowsClusterLogRepository.GetLastScanDateByWindowsClusterIdAndNodeScannedId(
            windowsClusterNode.WindowsClusterId, windowsClusterNode.Id, context.Context);

        // Taken before the client call and passed on as the scan start, so the last-scan Scantime
        // covers both fetching and saving.
        var newLastScanDate = _dateTimeService.GetDatabaseDateTime();

        var windowsClusterLogs = _windowsClusterLogClient.ScanWindowsClusterHyperVLogs(
            !string.IsNullOrEmpty(asset.FQDN) ? asset.FQDN : asset.IPAddress, credentials, windowsClusterNode,
            lastScanDate, startCurrentWindowsClusterLogsScan);
        
        // Without an AssetId the fetched logs are not saved, but pending changes on the context
        // are still saved below.
        if (windowsClusterLogs != null && windowsClusterNode.AssetId.HasValue)
        {
            SaveWindowsClusterLogsOfAsset(windowsClusterLogs, windowsClusterNode.AssetId.Value, context.Context, newLastScanDate);
        }
        
        context.SaveChanges();
    }
    
    /// <summary>
    /// Looks the asset up again by the AssetUnique of the node's loaded Asset; a miss is only
    /// logged at Debug level and ends the scan.
    /// </summary>
    private Asset? GetScannedWindowsClusterNodeAsset(IDbContext e)
    {
        var asset = _assetManager.GetAssetByAssetUnique(_scannedWindowsClusterNode.Asset.AssetUnique, e);

        if (asset == null) LogSectionWCLM($"Linked asset with {_scannedWindowsClusterNode.Asset.AssetUnique} is missing, no scan required.", null, LogLevel.Debug);

        return asset;
    }

    private bool IsAssetWindowsClusterNode(Asset f, IDbContext context)
    {
        return IsWindowsClusterNode(f, context);
    }

    /// <summary>
    /// An asset counts as a cluster node when any node row references its Id; a hit is logged at
    /// Debug level.
    /// </summary>
    public bool IsWindowsClusterNode(Asset asset, IDbContext dbContext)
    {
        var node = _windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(asset.Id, dbContext);

        var isWindowsClusterNode = node != null;

        if (isWindowsClusterNode)
            LogSectionWCLM($"Scanned asset {asset.AssetName} is part of WindowsCluster, perform scanning...", null, LogLevel.Debug);

        return isWindowsClusterNode;
    }

    /// <summary>
    /// Order is errors, then logs, then guest last-scan records.
    /// </summary>
    private void SaveAuxiliaryScanData(WindowsClusterNode e, WindowsClusterLogScanResult f, IDbContext s, DateTime t)
    {
        SaveScanningErrors(e, f.ScanningTargetErrors, s);

        SaveAllWindowsClusterLogs(f.Logs, s);

        SaveHyperVGuestLastScan(f.Logs, s, t);
    }

    private void SaveHyperVGuestLastScan(IEnumerable<WindowsClusterLog> logs, IDbContext context, DateTime startCurrentWindowsClusterLogScan)
    {
        // Guests are made distinct by GuestAssetId, so logs for guests with asset ids 7, 7 and 9
        // give two last-scan records; guests with a null id collapse too and are skipped below.
        var hyperVGuests = EnumerableExtensions.DistinctBy(
            logs.Where(x => x.HyperVGuest != null).Select(x => x.HyperVGuest),
            x => x.GuestAssetId).ToList();

        if (hyperVGuests.Count <= 0)
        {
            return;
        }

        // One timestamp and duration are shared by every guest. For example, a start of 10:00:00
        // and a database time of 10:00:42.5 give a Scantime of 42.5 seconds.
        var databaseDateTimeBeforeScanning = _dateTimeService.GetDatabaseDateTime();
        decimal scanTimeInSeconds = Convert.ToDecimal(databaseDateTimeBeforeScanning.Subtract(startCurrentWindowsClusterLogScan).TotalSeconds);

        foreach (var hyperVGuest in hyperVGuests)
        {
            if(hyperVGuest.GuestAssetId == null)
                continue;
            
            ///Check for last scan record for the HyperV guest
            var lastWindowsClusterLogScanRecord =
                _lastScanRepository.GetLastScanByAssetIdAndCode(hyperVGuest.GuestAssetId.Value, WaitTimeType.WindowsClusterLog,
                    context);

            ///Deleting the existing last scan record for the HyperV guest
            if (lastWindowsClusterLogScanRecord != null) _lastScanRepository.RemoveAndSave(lastWindowsClusterLogScanRecord, context);

            ///Create new last scan record for HyperV guest
            var lastScanRecord = new LastScan
            {
                AssetID = hyperVGuest.GuestAssetId.Value,
                CFGcode = (int)WaitTimeType.WindowsClusterLog,
                Lasttime = databaseDateTimeBeforeScanning,
                Scantime = scanTimeInSeconds
            };

            // The old record is removed and the new one added, each saved at once, so the guest's
            // WindowsClusterLog record is replaced rather than updated.
            _lastScanRepository.AddAndSave(lastScanRecord, context);
        }
    }

    /// <summary>
    /// AssetId.Value throws InvalidOperationException when the node has no asset id. Existing
    /// ErrorCollectingWindowsClusterLog errors are removed on every call, so a scan without errors
    /// clears the earlier error. New errors are joined by newlines into a single AssetError.
    /// </summary>
    private void SaveScanningErrors(WindowsClusterNode windowsClusterNode,
        IReadOnlyCollection<string>? scanningTargetErrors, IDbContext context)
    {
        var asset = _assetManager.GetAsset(windowsClusterNode.AssetId.Value, context);

        var errorHyperVWindowsClusters = _assetErrorManager.GetErrorsByAssetIdAndErrorType(asset.Id,
            AssetErrorType.ErrorCollectingWindowsClusterLog, context);

        _assetErrorManager.RemoveAndSaveMultiple(errorHyperVWindowsClusters, context);

        // Matches both null and an empty collection.
        if (scanningTargetErrors is not { Count: > 0 }) return;

        _assetErrorManager.Add(new AssetError
        {
            AssetId = asset.Id,
            Errortype = AssetErrorType.ErrorCollectingWindowsClusterLog,
            ErrorText = string.Join(Environment.NewLine, scanningTargetErrors)
        }, context);
    }

    /// <summary>
    /// Each log is added and saved on its own; a null collection returns before anything is logged.
    /// </summary>
    private void SaveAllWindowsClusterLogs(IReadOnlyCollection<WindowsClusterLog>? logs, IDbContext context)
    {
        if (logs == null) return;

        LogSectionWCLM("Scanning WindowsClusterLogs...", null, LogLevel.Debug);

        foreach (var windowsClusterLog in logs)
            _windowsClusterLogRepository.AddAndSave(windowsClusterLog, context);
    }

    public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeScanned(int windowsClusterNodeId, IDbContext context)
    {
        return _windowsClusterLogRepository.GetWindowsClusterLogForWindowsClusterNodeScanned(windowsClusterNodeId, context);
    }
    
    public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeSource(int windowsClusterNodeId, IDbContext context)
    {
        return _windowsClusterLogRepository.GetWindowsClusterLogForWindowsClusterNodeSource(windowsClusterNodeId, context);
    }

    public List<WindowsClusterLog> GetWindowsClusterLogForWindowsClusterNodeDestination(int windowsClusterNodeId, IDbContext context)
    {
        return _windowsClusterLogRepository.GetWindowsClusterLogForWindowsClusterNodeDestination(windowsClusterNodeId, context);
    }
    
    /// <summary>
    /// Matches logs through their guest's asset, so only logs whose guest asset has this scan
    /// server are removed.
    /// </summary>
    public void RemoveAllAndSave(string scanServer, IDbContext context)
    {
        _windowsClusterLogRepository.RemoveBy(x =>
            x.HyperVGuest.Asset.Scanserver == scanServer, context);

        context.SaveChanges();
    }

    /// <summary>
    /// The cut-off is database time minus numberOfDays; logs for this scan server with LastChanged
    /// strictly before it are removed.
    /// </summary>
    public void RemoveOlderThanAndSave(int numberOfDays, string scanServer, IDbContext context)
    {
        var lastScanDate = _dateTimeService.GetDatabaseDateTime().AddDays(-numberOfDays);

        _windowsClusterLogRepository.RemoveBy(x =>
            x.LastChanged < lastScanDate && x.HyperVGuest.Asset.Scanserver == scanServer, context);

        context.SaveChanges();
    }
    
    public void RemoveByWindowsClusterId(int windowsClusterId, IDbContext context)
    {
        _windowsClusterLogRepository.RemoveByWindowsClusterId(windowsClusterId, context);
    }

    public void CleanupWindowsClusterLogForHyperVGuestId(int hyperVGuestId, IDbContext context)
    {
        _windowsClusterLogRepository.CleanupWindowsClusterLogForHyperVGuestId(hyperVGuestId, context);
    }

    public void RemoveAndCleanupWindowsClusterLogsForWindowsClusterNodeIds(List<int> windowsClusterNodeIds, IDbContext context)
    {
        _windowsClusterLogRepository.RemoveAndCleanupWindowsClusterLogs(windowsClusterNodeIds, context);
    }
    
    /// <summary>
    /// Writes to the WindowsClusterLog log section, at Info level unless a level is given.
    /// </summary>
    private static void LogSectionWCLM(string section, Exception? e = null, LogLevel level = LogLevel.Info)
    {
        Logger.LogSection(LogSection.WindowsClusterLog, level, e, section);
    }

    /// <summary>
    /// Returns false only when SaveLogMessageAndResources reports a stored duplicate. An exception
    /// is logged and the log is kept with the flag's current value. eventLogMessage is only parsed;
    /// eventMessage supplies the Id for the duplicate lookup.
    /// </summary>
    private bool SaveLogMessageWithId(WindowsClusterNode windowsClusterNode, IDbContext context, WindowsClusterLog windowsClusterLog,
        string eventLogMessage, NtlogMessage eventMessage)
    {
        var saveLogMessage = true;

        try
        {
            var scannedIdNullResult = _logHelper.ClearScannedId(windowsClusterLog.EventId);

            if (scannedIdNullResult) windowsClusterLog.WindowsClusterNodeScannedId = null;

            windowsClusterLog.Action = _logHelper.GetLogAction(windowsClusterLog.EventId);


            var sourceString = string.Empty;
            var destinationString = string.Empty;
            var vmString = string.Empty;

            // For a message with three quoted names, such as 'a' moved 'b' to 'c', source is a,
            // destination b and VM c. With two names the second is the VM and destination stays
            // empty.
            var lineStrings = GetSourceDestinationVmGuest(eventLogMessage);

            if (lineStrings != null && lineStrings.Count > 0)
            {
                sourceString = lineStrings[0];

                if (lineStrings.Count == 2)
                    vmString = lineStrings[1];
                else if (lineStrings.Count == 3)
                {
                    if (lineStrings.Count > 1) destinationString = lineStrings[1];

                    if (lineStrings.Count > 2) vmString = lineStrings[2];
                }
            }

            // Lookups run when no source was found, or when the source differs from both
            // destination and VM. With two names that are the same, for example 'n1' and 'n1', the
            // lookup is skipped and the log is kept.
            if (string.IsNullOrEmpty(sourceString) ||
                (string.IsNullOrEmpty(sourceString) == false && sourceString != destinationString && sourceString != vmString))
                saveLogMessage = SaveLogMessageAndResources(windowsClusterNode, windowsClusterLog, eventMessage, context, vmString,
                    sourceString, destinationString, true);
        }
        catch (Exception ex)
        {
            LogSectionWCLM(
                $"Registration error: WindowsClusterId =  {windowsClusterNode.WindowsClusterId}, AssetId = {windowsClusterNode.AssetId}, Event log eventid = {windowsClusterLog.EventId}",
                ex, LogLevel.Error);
        }

        return saveLogMessage;
    }

    /// <summary>
    /// Always returns a list, never null. The parts at odd indexes after splitting on single quotes
    /// are the quoted texts, and at most three are taken. Text with no quote gives one part and an
    /// empty list. A single quote gives two parts, and the text after it becomes the source.
    /// </summary>
    private static List<string>? GetSourceDestinationVmGuest(string messageLogs)
    {
        List<string> listOfStrings = new List<string>(3);

        string[] split = messageLogs.Split(new char[] { '\'' });

        if (split.Length <= 1) return listOfStrings;

        listOfStrings.Add(split[1]);

        if (split.Length > 3) listOfStrings.Add(split[3]);

        if (split.Length > 5) listOfStrings.Add(split[5]);

        return listOfStrings;
    }

    /// <summary>
    /// When an earlier log with the same message id exists, the result is false if the repository
    /// finds a matching stored log. The guest id is copied either way, and the node ids only when
    /// the EventId is handled. Otherwise names are resolved directly. Exceptions are logged and the
    /// flag's current value is returned.
    /// </summary>
    private bool SaveLogMessageAndResources(WindowsClusterNode windowsClusterNode, WindowsClusterLog windowsClusterLog,
        NtlogMessage? eventMessage, IDbContext dbContext, string? vmName, string? sourceName, string? destinationName,
        bool tryToUpdateScansource)
    {
        var saveLogMessage = true;

        try
        {
            var isHandledSource = _logHelper.HandleSourceDestinationId(windowsClusterLog.EventId);

            WindowsClusterLog? lastLog = null;

            if (eventMessage != null)
                lastLog = _windowsClusterLogRepository.GetLastWindowsClusterLogByEventMessageId(eventMessage.Id, dbContext);

            if (lastLog != null)
            {
                if (_windowsClusterLogRepository.WindowsClusterLogExists(windowsClusterLog, lastLog, dbContext))
                    saveLogMessage = false;

                windowsClusterLog.HyperVGuestId = lastLog.HyperVGuestId;

                if (isHandledSource == false) return saveLogMessage;

                windowsClusterLog.WindowsClusterNodeSourceId = lastLog.WindowsClusterNodeSourceId;
                windowsClusterLog.WindowsClusterNodeDestinationId = lastLog.WindowsClusterNodeDestinationId;
            }
            else
            {
                // The guest is resolved only when asked. AssetId!.Value throws when the node has
                // no asset id; the catch below logs it and the log is kept.
                if (tryToUpdateScansource) SaveHyperVGuestId(windowsClusterLog, dbContext, vmName!, windowsClusterNode.AssetId!.Value);

                if (isHandledSource == false) return saveLogMessage;

                SaveWindowsClusterNodeSource(windowsClusterNode, windowsClusterLog, dbContext, sourceName);
                SaveWindowsClusterNodeDestination(windowsClusterNode, windowsClusterLog, dbContext, destinationName);
            }
        }
        catch (Exception ex)
        {
            LogSectionWCLM(
                $"Registration error: WindowsClusterId =  {windowsClusterNode.WindowsClusterId}, AssetId = {windowsClusterNode.AssetId}, Event log eventid = {windowsClusterLog.EventId}",
                ex, LogLevel.Error);
        }

        return saveLogMessage;
    }

    /// <summary>
    /// Sets HyperVGuestId to the id found by VM name for the given node asset; an empty name or no
    /// match leaves it unchanged.
    /// </summary>
    private void SaveHyperVGuestId(WindowsClusterLog windowsClusterLog, IDbContext dbContext, string? vmName,
        int scannedWindowsClusterNodeAssetId)
    {
        if (string.IsNullOrEmpty(vmName)) return;

        var hyperVGuest = _hyperVGuestManager.GetHyperVGuestIdByName(vmName, scannedWindowsClusterNodeAssetId, dbContext);

        if (hyperVGuest != null) windowsClusterLog.HyperVGuestId = hyperVGuest;
    }

    /// <summary>
    /// The name is matched to an asset in the scanned node asset's domain, then to that asset's
    /// cluster node. Any miss leaves the source id unchanged, and the node's Asset must be loaded.
    /// </summary>
    private void SaveWindowsClusterNodeSource(WindowsClusterNode windowsClusterNode, WindowsClusterLog windowsClusterLog, IDbContext dbContext, string? sourceName)
    {
        if (string.IsNullOrEmpty(sourceName)) return;

        var sourceAsset =
            _assetManager.GetAssetByAssetNameInDomain(sourceName, windowsClusterNode.Asset.Domain, dbContext);

        if (sourceAsset == null) return;

        var windowsClusterNodeSource = _windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(sourceAsset.Id, dbContext);

        if (windowsClusterNodeSource != null) windowsClusterLog.WindowsClusterNodeSourceId = windowsClusterNodeSource.Id;
    }

    /// <summary>
    /// Same resolution as the source: an asset in the same domain, then its cluster node. Any miss
    /// leaves the destination id unchanged.
    /// </summary>
    private void SaveWindowsClusterNodeDestination(WindowsClusterNode windowsClusterNode, WindowsClusterLog windowsClusterLog,
        IDbContext dbContext, string? destinationName)
    {
        if (string.IsNullOrEmpty(destinationName)) return;

        var destinationAsset =
            _assetManager.GetAssetByAssetNameInDomain(destinationName, windowsClusterNode.Asset.Domain, dbContext);

        if (destinationAsset == null) return;

        var windowsClusterNodeDestination =
            _windowsClusterNodeManager.GetWindowsClusterNodeByAssetId(destinationAsset.Id, dbContext);

        if (windowsClusterNodeDestination != null)
            windowsClusterLog.WindowsClusterNodeDestinationId = windowsClusterNodeDestination.Id;
    }


}
