/*
 * Pulls Hyper-V event log entries from a host through the log client, links each entry to a guest
 * and to source and destination hosts, and stores the result. ScanHyperVLogs records the host in a
 * shared field, confirms it is a known Hyper-V host, asks the client for entries since the last
 * stored scan, and hands them to SaveHyperVLogsOfAsset. That method resolves each entry's message,
 * drops entries ProcessHyperVLog reports as already stored, and then SaveScanResult replaces the
 * host's scan errors, adds the remaining entries and refreshes each linked guest's last-scan
 * record. Guest and host links come from up to three single-quoted names in the lowercased message
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.HyperV;
using PrineMex.IBL;
using PrineMex.IBL.HyperV;
using PrineMex.IDL;
using PrineMex.IDL.HyperV;
using PrineMex.ISA.HyperV;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;
using Convert=System.Convert;

namespace PrineMex.BL.HyperV
{
  [CLSCompliant(false)]
  public class HyperVLogManager : IHyperVLogManager
  {
    private readonly IHyperVLogRepository _hyperVLogRepository;
    private readonly IHyperVLogClient _hyperVLogClient;
    private readonly IAssetErrorManager _assetErrorManager;
    /// <summary>
    /// Used to confirm that an asset is a Hyper-V host; _assetManager below is used for plain asset
    /// lookups by unique key or by name.
    /// </summary>
    private readonly IAssetManager _hyperVHostAssetManager;
    /// <summary>
    /// Overwritten by each ScanHyperVLogs call and read by GetScannedHostAsset, so it must be set
    /// before that lookup runs.
    /// </summary>
    private Asset _hyperVHostAsset;
    private readonly INtlogMessageManager _ntlogMessageManager;
    private readonly IHyperVGuestManager _hyperVGuestManager;
    private readonly IAssetManager _assetManager;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly LogHelper _logHelper;
    private readonly ILastScanRepository _lastScanRepository;
    private readonly IDateTimeService _dateTimeService;

    public HyperVLogManager(IHyperVLogClient hyperVLogClient, IHyperVLogRepository hyperVLogRepository, IAssetErrorManager assetErrorManager, IHyperVGuestManager hyperVGuestManager, INtlogMessageManager ntlogMessageManager, IAssetManager hyperVHostAssetManager, IAssetManager assetManager, IDbContextFactory dbContextFactory, ILastScanRepository lastScanRepository, IDateTimeService dateTimeService)
    {
      _hyperVLogRepository = hyperVLogRepository ?? throw new System.ArgumentNullException("hyperVLogRepository");
      _hyperVLogClient = hyperVLogClient ?? throw new System.ArgumentNullException("hyperVLogClient");
      _assetErrorManager = assetErrorManager ?? throw new System.ArgumentNullException("assetErrorManager");
      _hyperVHostAssetManager = hyperVHostAssetManager ?? throw new System.ArgumentNullException("hyperVHostAssetManager");
      _ntlogMessageManager = ntlogMessageManager ?? throw new System.ArgumentNullException("ntlogMessageManager");
      _hyperVGuestManager = hyperVGuestManager ?? throw new System.ArgumentNullException("hyperVGuestManager");
      _assetManager = assetManager ?? throw new System.ArgumentNullException("assetManager");
      _dbContextFactory = dbContextFactory ?? throw new System.ArgumentNullException("dbContextFactory");
      _logHelper = new LogHelper();
      _lastScanRepository = lastScanRepository ?? throw new System.ArgumentNullException("lastScanRepository");
      _dateTimeService = dateTimeService ?? throw new System.ArgumentNullException("dateTimeService");
    }

    public void SaveHyperVLogsOfAsset(HyperVLogScanResult hyperVLogs, int hyperVHostAssetId, DateTime startCurrentHyperVLogsScan, IDbContext context)
    {
      using ContextManager contextManager = new ContextManager(_dbContextFactory, context, null, 64, "SaveHyperVLogsOfAsset", "");
      Asset asset = _hyperVHostAssetManager.GetAsset(hyperVHostAssetId, contextManager.Context);
      List<HyperVLog> list = new List<HyperVLog>();
      // Every entry is stamped with the host that was scanned; ProcessHyperVLog may clear this
      // again for some event ids.
      foreach (HyperVLog hyperVLog in hyperVLogs.Logs)
      {
        hyperVLog.HyperVHostScannedId = asset.Id;
        if (hyperVLog.LastChanged == default(System.DateTime))
        {
          hyperVLog.LastChanged = _dateTimeService.GetDatabaseDateTime();
        }
        // The attached message's text wins over MessageContent; with neither, the entry is kept
        // but never linked or given a message id.
        string text = string.Empty;
        if (hyperVLog.NtlogMessage != null && hyperVLog.NtlogMessage.Message != null)
        {
          text = hyperVLog.NtlogMessage.Message;
        }
        else if (hyperVLog.MessageContent != null)
        {
          text = hyperVLog.MessageContent;
        }
        if (!string.IsNullOrEmpty(text))
        {
          NtlogMessage ntlogMessage = _ntlogMessageManager.GetOrCreateNtLogMessage(text);
          if (!ProcessHyperVLog(asset, contextManager.Context, hyperVLog, MyStrings.LCase(text), ntlogMessage))
          {
            // A false result means the entry duplicates one already stored, so it is set aside and
            // skipped.
            list.Add(hyperVLog);
            continue;
          }
          // From here the entry refers to its message only through EventMessageId, with the
          // navigation property cleared.
          ntlogMessage = _ntlogMessageManager.GetOrCreateNtLogMessage(text);
          hyperVLog.NtlogMessage = null;
          hyperVLog.EventMessageId = ntlogMessage.Id;
        }
      }
      // Removal happens after the loop because changing a List while a foreach walks it throws
      // InvalidOperationException.
      foreach (HyperVLog item in list)
      {
        hyperVLogs.Logs.Remove(item);
      }
      SaveScanResult(asset, hyperVLogs, contextManager.Context, startCurrentHyperVLogsScan);
      contextManager.SaveChanges();
    }

    public void ScanHyperVLogs(List<SystemCredential> credentials, Asset hyperVHostAsset, DateTime startCurrentHyperVLogsScan, IDbContext dbContext)
    {
      if (hyperVHostAsset == null)
      {
        return;
      }
      using ContextManager contextManager = new ContextManager(_dbContextFactory, dbContext, null, 121, "ScanHyperVLogs", "");
      _hyperVHostAsset = hyperVHostAsset;
      Asset asset = GetScannedHostAsset(contextManager.Context);
      if (asset != null && AssetIsHyperVLogScannable(asset, contextManager.Context))
      {
        DateTime? lastHyperVLogScanDateByHyperVHostScannedId = _hyperVLogRepository.GetLastHyperVLogScanDateByHyperVHostScannedId(hyperVHostAsset.Id, dbContext);
        // The client is addressed by FQDN when present, otherwise by asset name, and gets the last
        // stored scan date so it can limit what it returns.
        HyperVLogScanResult hyperVLogScanResult = _hyperVLogClient.ScanHyperVLogs(string.IsNullOrEmpty(asset.FQDN) ? asset.AssetName : asset.FQDN, credentials, hyperVHostAsset, lastHyperVLogScanDateByHyperVHostScannedId, startCurrentHyperVLogsScan);
        // A null result saves nothing, so existing errors, logs and last-scan records stay as they
        // were.
        if (hyperVLogScanResult != null)
        {
          SaveHyperVLogsOfAsset(hyperVLogScanResult, hyperVHostAsset.Id, startCurrentHyperVLogsScan, contextManager.Context);
        }
      }
    }

    private Asset GetScannedHostAsset(IDbContext dbContext)
    {
      // Looks the host up again by its unique key so later steps use the stored asset record.
      Asset asset = _assetManager.GetAssetByAssetUnique(_hyperVHostAsset.AssetUnique, dbContext);
      if (asset == null)
      {
        Logger.LogSection(LogSection.HyperV, LogLevel.Debug, "Could not find scanned host '" + _hyperVHostAsset.AssetUnique + "' in asset dbContext.", LoggingType.Both);
      }
      return asset;
    }

    public bool AssetIsHyperVLogScannable(Asset asset, IDbContext dbContext)
    {
      return IsHyperVWithHost(asset, dbContext);
    }

    public bool IsHyperVWithHost(Asset asset, IDbContext dbContext)
    {
      // True only when the host asset manager has a record with this asset's id.
      bool isHost = _hyperVHostAssetManager.GetAsset(asset.Id, dbContext) != null;
      if (isHost)
      {
        Logger.LogSection(LogSection.HyperV, LogLevel.Debug, "Asset '" + asset.AssetName + "' is Hyper-V and has Detailed HV Event Log enabled.", LoggingType.Both);
      }
      return isHost;
    }

    private void SaveScanResult(Asset scannedAsset, HyperVLogScanResult hyperVLogScanResult, IDbContext context, DateTime startCurrentHyperVLogsScan)
    {
      // Errors are saved first, then entries, then guest last-scan records, each step working on
      // the same context.
      SaveScanningErrors(scannedAsset, hyperVLogScanResult.ScanningTargetErrors, context);
      AddHyperVLogs(hyperVLogScanResult.Logs, context);
      UpdateGuestLastScans(hyperVLogScanResult.Logs, context, startCurrentHyperVLogsScan);
    }

    private void UpdateGuestLastScans(List<HyperVLog> hyperVLogs, IDbContext context, System.DateTime startCurrentHyperVLogsScan)
    {
      // Collects each linked guest once by Id, so a guest with many entries gets one last-scan
      // update.
      List<HyperVGuest> list = EnumerableExtensions.DistinctBy(hyperVLogs.Where((HyperVLog log) => log.HyperVGuestId.HasValue).Select((HyperVLog log) => log.HyperVGuest), (HyperVGuest guest) => guest.Id).ToList();
      if (list.Count > 0)
      {
        System.DateTime databaseDateTime = _dateTimeService.GetDatabaseDateTime();
        // Scan time is the seconds from scan start to database time now; a start 45 seconds before
        // now gives 45.
        decimal scantime = Convert.ToDecimal(databaseDateTime.Subtract(startCurrentHyperVLogsScan).TotalSeconds);
        foreach (int item in from guest in list
          where guest.Asset != null
          select guest.Asset.Id)
        {
          // Any record returned for this asset and type is removed before the new one is added, so
          // the run's time replaces it.
          LastScan lastScanByAssetIdAndCode = _lastScanRepository.GetLastScanByAssetIdAndCode(item, WaitTimeType.HyperVLog, context);
          if (lastScanByAssetIdAndCode != null)
          {
            _lastScanRepository.RemoveAndSave(lastScanByAssetIdAndCode, context);
          }
          LastScan lastScan = new LastScan
          {
            AssetID = item,
            CFGcode = 86,
            Lasttime = databaseDateTime,
            Scantime = scantime
          };
          _lastScanRepository.AddAndSave(lastScan, context);
        }
      }
    }

    private void SaveScanningErrors(Asset scannedAsset, IReadOnlyCollection<string> scanningTargetErrors, IDbContext context)
    {
      // Old Hyper-V log errors for the host are always cleared, so a scan with no errors leaves
      // the host with none.
      IList<AssetError> errorsByAssetIdAndErrorType = _assetErrorManager.GetErrorsByAssetIdAndErrorType(scannedAsset.Id, AssetErrorType.HyperVLog, context);
      _assetErrorManager.RemoveAndSaveMultiple(errorsByAssetIdAndErrorType, context);
      if (scanningTargetErrors != null && scanningTargetErrors.Count > 0)
      {
        // All error lines are stored as one error whose text is joined with newlines.
        _assetErrorManager.Add(new AssetError
        {
          AssetId = scannedAsset.Id,
          Errortype = AssetErrorType.HyperVLog,
          ErrorText = string.Join(System.Environment.NewLine, scanningTargetErrors)
        }, context);
      }
      context.SaveChanges();
    }

    private void AddHyperVLogs(List<HyperVLog> hyperVLogs, IDbContext context)
    {
      if (hyperVLogs == null)
      {
        return;
      }
      Logger.LogSection(LogSection.HyperV, LogLevel.Debug, "Removing all previously found Event_Log IDs", LoggingType.Both);
      foreach (HyperVLog hyperVLog in hyperVLogs)
      {
        // Each entry is saved on its own as it is added.
        _hyperVLogRepository.AddAndSave(hyperVLog, context);
      }
    }

    public void RemoveAllAndSave(string scanServer, IDbContext context)
    {
      // Matches entries through their guest's asset, so the scan server is read from the guest
      // side.
      _hyperVLogRepository.RemoveBy((HyperVLog log) => log.HyperVGuest.Asset.Scanserver == scanServer, context);
      context.SaveChanges();
    }

    public void RemoveOlderThanAndSave(int numberOfDays, string scanServer, IDbContext context)
    {
      // Entries whose LastChanged is strictly before database time now minus the given number of
      // days are removed.
      DateTime cutoffDate = _dateTimeService.GetDatabaseDateTime().AddDays(-numberOfDays);
      _hyperVLogRepository.RemoveBy((HyperVLog log) => log.LastChanged < cutoffDate && log.HyperVGuest.Asset.Scanserver == scanServer, context);
      context.SaveChanges();
    }

    public void RemoveAndCleanupHyperVLogForAssetIds(List<int> assetIds, IDbContext context)
    {
      _hyperVLogRepository.RemoveAndCleanupHyperVLogByAssetIds(assetIds, context);
    }

    public void CleanupHyperVLogForHyperVGuestId(int hyperVGuestId, IDbContext context)
    {
      _hyperVLogRepository.CleanupHyperVLogForHyperVGuestId(hyperVGuestId, context);
    }

    private bool ProcessHyperVLog(Asset scannedAsset, IDbContext context, HyperVLog eventLog, string lowerMessage, NtlogMessage message)
    {
      // Stays true unless linking finds a duplicate; an exception is logged and the entry is still
      // kept.
      bool result = true;
      try
      {
        if (_logHelper.ClearScannedId(eventLog.EventId))
        {
          eventLog.HyperVHostScannedId = null;
        }
        eventLog.Action = _logHelper.GetLogAction(eventLog.EventId);
        string text = string.Empty;
        string text2 = string.Empty;
        string text3 = string.Empty;
        // The first quoted name is taken as the guest, the second as the source host and the third
        // as the destination host.
        List<string> list = ParseQuotedNames(lowerMessage);
        if (list != null && list.Count > 0)
        {
          text = list[0];
          if (list.Count > 1)
          {
            text2 = list[1];
          }
          if (list.Count > 2)
          {
            text3 = list[2];
          }
        }
        // Linking is skipped when the guest name equals either host name; the entry is then kept
        // without links.
        if (string.IsNullOrEmpty(text) || (!string.IsNullOrEmpty(text) && text != text2 && text != text3))
        {
          result = LinkHyperVLog(scannedAsset, eventLog, message, context, text, text2, text3, shouldAddGuest: true);
        }
      }
      catch (Exception ex)
      {
        LogException(ex, $"Failed storing Hyper-V event found on {scannedAsset.Id}, event {eventLog.EventId}", LogLevel.Info);
      }
      return result;
    }

    private static void LogException(Exception exception, string message, LogLevel logLevel)
    {
      if (exception.Message != null)
      {
        // Exception messages are appended so the log line shows both outer and inner causes.
        message = message + " (msg: " + exception.Message;
      }
      if (exception.InnerException?.Message != null)
      {
        message = message + " (msg: " + exception.InnerException.Message;
      }
      Logger.LogSection(LogSection.HyperV, logLevel, message, LoggingType.Both);
    }

    private static List<string> ParseQuotedNames(string lowerMessage)
    {
      List<string> list = new List<string>(3);
      // Splitting on apostrophes puts quoted text at the odd indexes; for "vm 'web01' moved from
      // 'hosta' to 'hostb'" the pieces at 1, 3 and 5 are web01, hosta and hostb.
      string[] array = lowerMessage.Split('\'');
      // A message with no apostrophe gives a single piece and so an empty list.
      if (array.Length > 1)
      {
        list.Add(array[1]);
        if (array.Length > 3)
        {
          list.Add(array[3]);
        }
        if (array.Length > 5)
        {
          list.Add(array[5]);
        }
      }
      return list;
    }

    private bool LinkHyperVLog(Asset scannedAsset, HyperVLog eventLog, NtlogMessage message, IDbContext dbContext, string guestName, string sourceHostName, string destHostName, bool shouldAddGuest)
    {
      bool result = true;
      try
      {
        // Source and destination hosts are only set for event ids the helper marks for that.
        bool flag = _logHelper.HandleSourceDestinationId(eventLog.EventId);
        HyperVLog hyperVLog = null;
        if (message != null)
        {
          // The latest stored entry sharing this message id, if any, supplies the guest and host
          // links instead of the parsed names.
          hyperVLog = _hyperVLogRepository.GetLastHyperVLogByEventMessageId(message.Id, dbContext);
        }
        if (hyperVLog != null)
        {
          if (_hyperVLogRepository.HyperVLogExists(eventLog, hyperVLog, dbContext))
          {
            // A matching stored entry marks this one as a duplicate, yet its links are still
            // copied below.
            result = false;
          }
          eventLog.HyperVGuestId = hyperVLog.HyperVGuestId;
          if (flag)
          {
            eventLog.HyperVHostSourceId = hyperVLog.HyperVHostSourceId;
            eventLog.HyperVHostDestinationId = hyperVLog.HyperVHostDestinationId;
          }
        }
        else
        {
          // Its only caller always passes true.
          if (shouldAddGuest)
          {
            SetGuest(eventLog, dbContext, guestName, scannedAsset.Id);
          }
          if (flag)
          {
            SetSourceHost(scannedAsset, eventLog, dbContext, sourceHostName);
            SetDestinationHost(scannedAsset, eventLog, dbContext, destHostName);
          }
        }
      }
      catch (Exception ex)
      {
        LogException(ex, $"Failed storing Hyper-V event found on {scannedAsset.Id}, event {eventLog.EventId}", LogLevel.Info);
      }
      return result;
    }

    private void SetGuest(HyperVLog eventLog, IDbContext dbContext, string guestName, int hyperVHostAssetId)
    {
      if (string.IsNullOrEmpty(guestName))
      {
        return;
      }
      // The guest is searched by name under the scanned host's asset id; with no match the entry
      // keeps its current guest id.
      int? hyperVGuestIdByName = _hyperVGuestManager.GetHyperVGuestIdByName(guestName, hyperVHostAssetId, dbContext);
      if (hyperVGuestIdByName.HasValue)
      {
        eventLog.HyperVGuestId = hyperVGuestIdByName;
      }
    }

    private void SetSourceHost(Asset scannedAsset, HyperVLog eventLog, IDbContext dbContext, string sourceDestHostName)
    {
      if (string.IsNullOrEmpty(sourceDestHostName))
      {
        return;
      }
      // The name is searched only within the scanned host's domain, and the match must also be a
      // Hyper-V host before its id is used.
      Asset assetByAssetNameInDomain = _assetManager.GetAssetByAssetNameInDomain(sourceDestHostName, scannedAsset.Domain, dbContext);
      if (assetByAssetNameInDomain != null)
      {
        Asset asset = _hyperVHostAssetManager.GetAsset(assetByAssetNameInDomain.Id, dbContext);
        if (asset != null)
        {
          eventLog.HyperVHostSourceId = asset.Id;
        }
      }
    }

    private void SetDestinationHost(Asset scannedAsset, HyperVLog eventLog, IDbContext dbContext, string sourceDestHostName)
    {
      if (string.IsNullOrEmpty(sourceDestHostName))
      {
        return;
      }
      // Same lookup as for the source host, setting the destination id instead.
      Asset assetByAssetNameInDomain = _assetManager.GetAssetByAssetNameInDomain(sourceDestHostName, scannedAsset.Domain, dbContext);
      if (assetByAssetNameInDomain != null)
      {
        Asset asset = _hyperVHostAssetManager.GetAsset(assetByAssetNameInDomain.Id, dbContext);
        if (asset != null)
        {
          eventLog.HyperVHostDestinationId = asset.Id;
        }
      }
    }
  }
}
