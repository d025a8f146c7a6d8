/*
 * Answers one posted echo request from an agent with a body, a content type and an HTTP status.
 * The stream is parsed into a RequestVariable and dispatched on its action. Hello returns fixed
 * text, AssetStatus reports the asset's status, Config and Update pack files into a multipart
 * body, and ScanData hands the uploaded scan to the agent scan queue. For Config, Update and
 * ScanData the asset status is read once up front and passed to the handler, and only Enabled
 * assets get content. Each handler fills the per-request parameter and file dictionaries, which
 * PrivateComm.BuildMultipartBody then packs into the response body.
 */
using PrineMex.BL.Echo;
using PrineMex.BL.Echo.Comm;
using PrineMex.BL.Echo.Enums;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using PrineMex.SA;
using PrineMex.Utilities.Data;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using LogSection = PrineMex.Logging.LogSection;
using LogLevel = PrineMex.Logging.LogLevel;
using LoggingType = PrineMex.Logging.LoggingType;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Toolkit;
using PrineMex.IDL;
using PrineMex.Utilities;

namespace PrineMex.BL.DalteLor;

/// <summary>
/// Holds no per-request state: everything a request needs lives in locals created inside
/// HandleEchoRequest, so one instance can serve many requests.
/// </summary>
public sealed class DalteLorManager : IDalteLorManager
{
    private readonly IScanConfig _scanConfig;
    private readonly IEchoManager _echoManager;
    private readonly IDatabase _db;
    private readonly ISystemInfoHelper _systemInfoHelper;
    private readonly ILocalInstallationNotificationManager _localInstallationNotificationManager;
    private readonly IDbContextFactory _dbContextFactory;
    /// <summary>
    /// Receives accepted scan files from GetScanData, which passes the raw bytes, the asset key,
    /// the source and a database timestamp.
    /// </summary>
    private readonly IAgentScanQueueManager _dalteLorScanPersistence;
    private readonly IDateTimeService _dateTimeService;

    /// <summary>
    /// Every dependency is checked here and rejected with ArgumentNullException, so the handlers
    /// use the fields without null checks.
    /// </summary>
    public DalteLorManager(
        IScanConfig scanConfig,
        IEchoManager echoManager,
        IDatabase db,
        ISystemInfoHelper systemInfoHelper,
        ILocalInstallationNotificationManager localInstallationNotificationManager,
        IDbContextFactory dbContextFactory,
        IAgentScanQueueManager agentScanQueueManager,
        IDateTimeService dateTimeService)
    {
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        _echoManager = echoManager ?? throw new ArgumentNullException(nameof(echoManager));
        _db = db ?? throw new ArgumentNullException(nameof(db));
        _systemInfoHelper = systemInfoHelper ?? throw new ArgumentNullException(nameof(systemInfoHelper));
        _localInstallationNotificationManager = localInstallationNotificationManager ?? throw new ArgumentNullException(nameof(localInstallationNotificationManager));
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _dalteLorScanPersistence = agentScanQueueManager ?? throw new ArgumentNullException(nameof(agentScanQueueManager));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
    }

    /// <summary>
    /// Returns the response bytes, the content type and the status code, and never throws for a
    /// failure inside the action handlers.
    /// </summary>
    public (byte[], string, HttpStatusCode) HandleEchoRequest(Stream data, string userHostAddress)
    {
        // Acts as the fallback response: an unknown action keeps it through the switch's discard
        // arm, and the error path reuses its content type.
        var result = (Array.Empty<byte>(), DefaultContentType: "text/plain", HttpStatusCode.NoContent);

        // Both dictionaries are created fresh for each call and only one handler runs per request,
        // so the handlers' Add calls never meet an existing key.
        var paramDictionary = new Dictionary<RequestParam, string>();
        var fileDictionary = new Dictionary<RequestFile, byte[]>();

        // The Enabled default only matters for actions that never read it: Hello ignores status
        // and AssetStatus looks it up itself.
        EchoAssetStatus assetStatus = EchoAssetStatus.Enabled;

        Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, "Echo request received", LoggingType.File);
        // Parsing happens before the try block, so a malformed request throws to the caller
        // instead of becoming a 500 response.
        RequestVariable requestVar = _echoManager.FillVariables(data, userHostAddress); //Fill variables, Parse posted request
        try
        {
            if (requestVar.Action is RequestAction.Config or RequestAction.Update or RequestAction.ScanData)
            {
                using IDbContext dbContext = _dbContextFactory.Create();
                // A short-lived context is opened just for this lookup and disposed before the
                // handler runs.
                assetStatus = _echoManager.GetEchoAssetStatus(requestVar.AssetKey, dbContext);
            }

            result = requestVar.Action switch
            {
                RequestAction.Hello => (Encoding.UTF8.GetBytes("Ralvorix Echo Service"), "text/plain",
                    HttpStatusCode.OK),

                RequestAction.AssetStatus => GetAssetStatus(requestVar, paramDictionary, fileDictionary),
                RequestAction.Config => GetConfig(assetStatus, requestVar, paramDictionary, fileDictionary),
                RequestAction.Update => GetUpdate(assetStatus, requestVar, paramDictionary, fileDictionary),
                RequestAction.ScanData => GetScanData(assetStatus, requestVar),
                _ => result
            };
        }
        catch (Exception ex)
        {
            Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, ex,
                userHostAddress + " Error while handling echo request: " + ex.Message, LoggingType.File);
            // If a handler throws, the assignment from the switch never completes, so result still
            // holds the initial tuple and the reply is an empty body, text/plain and 500.
            result = (Array.Empty<byte>(), result.DefaultContentType, HttpStatusCode.InternalServerError);
        }

        return result;
    }

    /// <summary>
    /// Looks up the status with its own context whatever the action's pre-read value, adds it as
    /// the Status parameter and always answers OK.
    /// </summary>
    private (byte[], string, HttpStatusCode) GetAssetStatus(
        RequestVariable requestVar,
        Dictionary<RequestParam, string> paramDictionary,
        Dictionary<RequestFile, byte[]> fileDictionary)
    {
        var defaultContentType = "application/xml";
        using (IDbContext dbContext = new DbContextFactory().Create())
        {
            var assetStatus = _echoManager.GetEchoAssetStatus(requestVar.AssetKey, dbContext);
            Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"Asset: {requestVar.AssetKey} is: {assetStatus}",
                LoggingType.File);
            paramDictionary.Add(RequestParam.Status, assetStatus.ToString());
        }

        // The multipart call gets the content type plus a fresh GUID as MessageKey, while the
        // tuple returns plain application/xml.
        var timestamp = $"{defaultContentType};MessageKey={Guid.NewGuid()}";
        return (PrivateComm.BuildMultipartBody(paramDictionary, fileDictionary, timestamp), defaultContentType, HttpStatusCode.OK);
    }

    /// <summary>
    /// Enabled assets get their config as a multipart body; any other status, or an empty config,
    /// yields NoContent with an empty body.
    /// </summary>
    private (byte[], string, HttpStatusCode) GetConfig(
        EchoAssetStatus assetStatus,
        RequestVariable requestVar,
        Dictionary<RequestParam, string> paramDictionary,
        Dictionary<RequestFile, byte[]> fileDictionary)
    {
        var defaultContentType = "application/xml";
        byte[] response = Array.Empty<byte>();
        HttpStatusCode responseCode;
        if (assetStatus == EchoAssetStatus.Enabled)
        {
            var echoConfig = _echoManager.GetEchoConfig(requestVar.AssetKey, requestVar.OperatingSystem);
            var configBytes = echoConfig.Config;
            // An Enabled asset with a zero-length config also gets NoContent, so an empty
            // configuration is never sent.
            if (configBytes.Length == 0)
            {
                return (response, defaultContentType, HttpStatusCode.NoContent);
            }

            Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"Returning config for asset: {requestVar.AssetKey}", LoggingType.File);
            fileDictionary.Add(RequestFile.Config, configBytes);
            // ConfigV2 is optional and is only packed when it is not null; Config is always
            // packed.
            if(echoConfig.ConfigV2 != null)
                fileDictionary.Add(RequestFile.ConfigV2, echoConfig.ConfigV2);

            var timestamp = $"application/xml;MessageKey={Guid.NewGuid()}";
            response = PrivateComm.BuildMultipartBody(paramDictionary, fileDictionary, timestamp);
            responseCode = HttpStatusCode.OK;
        }
        else
        {
            responseCode = HttpStatusCode.NoContent;
        }

        return (response, defaultContentType, responseCode);
    }

    /// <summary>
    /// When the group-update toggle is on, an installer is sent only if the asset is Enabled and
    /// its group has autoupdate set; otherwise the older config-and-installer path decides.
    /// </summary>
    private (byte[], string, HttpStatusCode) GetUpdate(
        EchoAssetStatus assetStatus,
        RequestVariable requestVar,
        Dictionary<RequestParam, string> paramDictionary,
        Dictionary<RequestFile, byte[]> fileDictionary)
    {
        var response = Array.Empty<byte>();
        var responseCode = HttpStatusCode.OK;
        byte[] installerBytes;
        var defaultContentType = "application/xml";

        if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsDalteLorGroupUpdateEnabled)
        {
            try
            {
                // The asset key is round-tripped through its string form into a Guid, and that
                // value is placed directly in the query text.
                var assetKey = Guid.Parse(requestVar.AssetKey.ToString());
                // Each lookup casts the scalar result, so a missing row or null column throws here
                // and lands in the catch below.
                var groupId = (Guid)_db.ExecuteScalar($@"
                    select groupid
                    from daltelors
                    where id = '{assetKey}'");

                var autoUpdateEnabled = (bool)_db.ExecuteScalar($@"
                    select autoupdate
                    from daltelorgroups
                    where id = '{groupId}'");

                if (assetStatus == EchoAssetStatus.Enabled &&
                    autoUpdateEnabled)
                {
                    Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail,
                        $"Returning installer file for os: {requestVar.OperatingSystem}", LoggingType.File);
                    installerBytes = _echoManager.GetInstallerFile(requestVar.OperatingSystem);
                    // A null or empty installer leaves the response empty while the status stays
                    // OK.
                    if (installerBytes != null && installerBytes.Length != 0)
                    {
                        Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail,
                            $"Returning installer file for os: {requestVar.OperatingSystem} and {installerBytes.Length} bytes.", LoggingType.File);
                        fileDictionary.Add(RequestFile.Installer, installerBytes);
                        var timestamp = $"application/xml;MessageKey={Guid.NewGuid()}";
                        response = PrivateComm.BuildMultipartBody(paramDictionary, fileDictionary, timestamp);
                    }
                }
                else
                {
                    responseCode = HttpStatusCode.NoContent;
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged, and the method returns the values set so far,
                // usually OK with an empty body.
                Logging.Logger.LogSection(LogSection.Echo, LogLevel.Error, $"Failed to get install file. {ex.Message}", LoggingType.File);
            }
        }
        else
        {
            (response, defaultContentType, responseCode) = GetUpdateWithConfigAndInstaller(assetStatus, requestVar, paramDictionary, fileDictionary);
        }
        return (response, defaultContentType, responseCode);
    }

    /// <summary>
    /// Used when the group-update toggle is off: an Enabled asset always gets OK, with the
    /// installer in the body only when one exists for its operating system.
    /// </summary>
    private (byte[], string, HttpStatusCode) GetUpdateWithConfigAndInstaller(
        EchoAssetStatus assetStatus,
        RequestVariable requestVar,
        Dictionary<RequestParam, string> paramDictionary,
        Dictionary<RequestFile, byte[]> fileDictionary)
    {
        var response = Array.Empty<byte>();
        var defaultContentType = "application/xml";
        HttpStatusCode responseCode;
        if (assetStatus == EchoAssetStatus.Enabled)
        {
            Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail,
                $"Returning installer file for os: {requestVar.OperatingSystem}", LoggingType.File);
            var installerBytes = _echoManager.GetInstallerFile(requestVar.OperatingSystem);
            if (installerBytes != null && installerBytes.Length != 0)
            {
                Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail,
                    $"Returning installer file for os: {requestVar.OperatingSystem} and {installerBytes.Length} bytes.", LoggingType.File);
                fileDictionary.Add(RequestFile.Installer, installerBytes);

                var timestamp = $"application/xml;MessageKey={Guid.NewGuid()}";
                response = PrivateComm.BuildMultipartBody(paramDictionary, fileDictionary, timestamp);
            }

            responseCode = HttpStatusCode.OK;
        }
        else
        {
            responseCode = HttpStatusCode.NoContent;
        }

        return (response, defaultContentType, responseCode);
    }

    /// <summary>
    /// Applies three gates in order before queueing a scan: the license check, the memory check,
    /// then the asset status.
    /// </summary>
    private (byte[], string, HttpStatusCode) GetScanData(
        EchoAssetStatus assetStatus,
        RequestVariable requestVar)
    {
        var scanFileResult = Array.Empty<byte>();
        var defaultContentType = "application/xml";

        HttpStatusCode responseCode;

        // The connection is opened only for the license check and is disposed before the remaining
        // steps.
        using (IDbConnection dbConnection = _db.NewDbConnection())
        {
            _db.OpenConn(dbConnection);
            if (_scanConfig.ShouldStopAssetCreation(dbConnection))
            {
                Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"License not valid, won't accept scan data from {requestVar.AssetKey}", LoggingType.File);
                // Refused scans still get OK with an empty body, and the data is not queued.
                responseCode = HttpStatusCode.OK;
                return (scanFileResult, defaultContentType, responseCode);
            }
        }

        Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"Received scan data from {requestVar.AssetKey}", LoggingType.File);

        // When memory is short the agent gets 503 with a text message naming this server, and a
        // high-memory notification is recorded before returning.
        if (!_systemInfoHelper.IsEnoughMemoryAvailable(Logging.Logger.Info))
        {
            Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"Received scan data from {requestVar.AssetKey}, Not enough memory available to process it.", LoggingType.File);
            responseCode = HttpStatusCode.ServiceUnavailable;
            scanFileResult = Encoding.UTF8.GetBytes($"Not enough memory available to process data in thread {_scanConfig.ThisServer}");
            AddHighMemoryUsageNotification();
            return (scanFileResult, defaultContentType, responseCode);
        }   
        Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"Received scan data from {requestVar.AssetKey}, Enough memory available to process it.", LoggingType.File);

        if (assetStatus == EchoAssetStatus.Enabled)
        {
            Logging.Logger.LogSection(LogSection.Echo, LogLevel.Detail, $"Enqueue scanfile for asset: {requestVar.AssetKey}", LoggingType.File);

            // The scan stream must be a MemoryStream, and ToArray copies its whole contents
            // regardless of position; any other stream type throws InvalidCastException, which the
            // caller turns into 500.
            var scanData = ((MemoryStream)requestVar.ScanFile).ToArray();

            // The scan is queued with the Manual source and a time taken from the database time
            // service rather than the local clock.
            _dalteLorScanPersistence.HandleNewDalteLorScanFile(scanData, requestVar.AssetKey, DalteLorScanSource.Manual, _dateTimeService.GetDatabaseDateTime());
            responseCode = HttpStatusCode.OK;
        }
        else
        {
            responseCode = HttpStatusCode.NoContent;
        }

        return (scanFileResult, defaultContentType, responseCode);
    }

    /// <summary>
    /// The summary is built from ThisServer, for example "PrineMexOverloaded-" followed by that
    /// value, and is saved through its own disposable context.
    /// </summary>
    private void AddHighMemoryUsageNotification()
    {
        var messageSummary = "PrineMexOverloaded-" + _scanConfig.ThisServer;
        var message = $"Not enough memory available to process data in thread {_scanConfig.ThisServer}" +
                      ". This message will be send only once until thread is restarted.";
        Logging.Logger.Info(message);
        using var dbContext = _dbContextFactory.Create();
        _localInstallationNotificationManager.AddAndSaveNonExistingHighMemoryUsageNotification(messageSummary, message, dbContext);
    }
}
