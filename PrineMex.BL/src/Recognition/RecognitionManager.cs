/*
 * Stores passive-scan fingerprints for devices, keyed by MAC, and for assets, keyed by asset id,
 * sends queued batches of them to the recognition API and saves the recognitions that come back;
 * it also fetches risk insight (CVE) results per operating-system group and links them to assets.
 * Single fingerprint writes go through AddDeviceDataWithoutSave, which saves through
 * SaveFingerPrint and, in first-run mode, may enqueue the print for recognition.
 * SendToApiForRecognition runs device recognition and then asset recognition on one
 * ContextManager; asset recognition also takes in device fingerprints found on an asset's MACs,
 * and both paths save the prints they sent with IsDirty cleared. GetAndSaveRiskInsightResults
 * gathers OS and CPE data and starts one API request per distinct OS. For each result it inserts
 * unseen CVEs in encrypted form, rewrites the asset-to-risk-insight links and refreshes a single
 * summary row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using Ralvorix.PassiveScanning.Domain;
using PrineMex.Domain;
using PrineMex.Domain.Configuration;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Scanning;
using PrineMex.Domain.Softwares;
using PrineMex.IBL.Helper;
using PrineMex.IBL.QuickFixes;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.Recognition;
using PrineMex.IDL.Softwares;
using PrineMex.Logging;
using PrineMex.SA.Recognition.Dtos;
using PrineMex.SA.Recognition.Dtos.RiskInsight;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.JSON;
using PrineMex.Utilities.Strings;
using PrineMex.Utilities.Logging;
using Newtonsoft.Json;
using DeviceRecognition = PrineMex.Domain.Recognition.DeviceRecognition;

namespace PrineMex.BL.Recognition;

[System.CLSCompliant(false)]
public partial class RecognitionManager : IRecognitionManager
{
    /// <summary>
    /// Upper bound on MACs per repository query in FetchFingerPrintsByMacAddresses.
    /// </summary>
    private const int RecognitionBatchSize = 1000;

    /// <summary>
    /// Severities accepted when new RiskInsight rows are created in RiskInsightResultMapper; a
    /// vulnerability whose severity is not listed gets no new row.
    /// </summary>
    private static readonly RiskInsightSeverity[] riskInsightSeverities;
    /// <summary>
    /// Encrypts CVE ids: new RiskInsight rows store the encrypted form, so every lookup of a CVE
    /// returned by the API encrypts it first to match the stored key.
    /// </summary>
    private static readonly DataEncryption riskInsightEncrypter;

    private readonly ISA.Recognition.IRecognitionApiCommunicator _recognitionApiCommunicator;
    private readonly IDeviceFingerPrintRepository _deviceFingerPrintRepository;
    private readonly IAssetFingerPrintRepository _assetFingerPrintRepository;
    private readonly IDeviceRecognitionRepository _deviceRecognitionRepository;
    private readonly IAssetRecognitionRepository _assetRecognitionRepository;
    private readonly IAssetRepository _assetRepository;
    private readonly IAssetRadarDeviceRepository _assetRadarDeviceRepository;
    private readonly ISoftwareRepository _softwareRepository;
    private readonly IAssetMacAddressRepository _assetMacAddressRepository;
    private readonly IComputerSystemRepository _computersystemRepository;
    private readonly IRiskInsightRepository _riskInsightRepository;
    private readonly IRiskInsightDeviceRepository _riskInsightDeviceRepository;
    private readonly IRiskInsightDataInformationRepository _riskInsightDataInformationRepository;
    /// <summary>
    /// ContextManager instances are built from this factory together with an optional caller
    /// context wherever a method needs its own unit of work.
    /// </summary>
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;
    private readonly IFirstRunHelper _firstRunHelper;
    private readonly IRecognitionQueueManager _recognitionQueueManager;
    private readonly INegotiatedTermsManager _negotiatedTermsManager;
    private readonly IScanConfig _scanConfig;
    private readonly IQuickFixEngineeringManager _quickFixEngineeringManager;
    private readonly ISafePassiveFingerprintResolver _safePassiveFingerprintResolver;

    public RecognitionManager(ISA.Recognition.IRecognitionApiCommunicator recognitionApiCommunicator, IDeviceFingerPrintRepository deviceFingerPrintRepository, IDeviceRecognitionRepository deviceRecognitionRepository,
        IAssetRecognitionRepository assetRecognitionRepository, IAssetRepository assetRepository, IAssetRadarDeviceRepository assetRadarDeviceRepository, IDbContextFactory dbContextFactory, IDateTimeService dateTimeService,
        IFirstRunHelper firstRunHelper, IRecognitionQueueManager recognitionQueueManager, INegotiatedTermsManager negotiatedTermsManager, IScanConfig scanConfig, ISoftwareRepository softwareRepository,
        IAssetMacAddressRepository assetMacAddressRepository, IComputerSystemRepository computersystemRepository, IRiskInsightRepository riskInsightRepository, IRiskInsightDeviceRepository riskInsightDeviceRepository,
        IRiskInsightDataInformationRepository riskInsightDataInformationRepository, IQuickFixEngineeringManager quickFixEngineeringManager, IAssetFingerPrintRepository assetFingerPrintRepository,
        ISafePassiveFingerprintResolver safePassiveFingerprintResolver)
    {
        // Every dependency is checked before any field is set, so a missing one throws
        // ArgumentNullException and no partly built manager exists.
        ArgumentNullException.ThrowIfNull(recognitionApiCommunicator);
        ArgumentNullException.ThrowIfNull(recognitionQueueManager);
        ArgumentNullException.ThrowIfNull(firstRunHelper);
        ArgumentNullException.ThrowIfNull(negotiatedTermsManager);
        ArgumentNullException.ThrowIfNull(deviceFingerPrintRepository);
        ArgumentNullException.ThrowIfNull(deviceRecognitionRepository);
        ArgumentNullException.ThrowIfNull(assetRecognitionRepository);
        ArgumentNullException.ThrowIfNull(assetRepository);
        ArgumentNullException.ThrowIfNull(assetRadarDeviceRepository);
        ArgumentNullException.ThrowIfNull(dbContextFactory);
        ArgumentNullException.ThrowIfNull(dateTimeService);
        ArgumentNullException.ThrowIfNull(scanConfig);
        ArgumentNullException.ThrowIfNull(softwareRepository);
        ArgumentNullException.ThrowIfNull(assetMacAddressRepository);
        ArgumentNullException.ThrowIfNull(computersystemRepository);
        ArgumentNullException.ThrowIfNull(riskInsightRepository);
        ArgumentNullException.ThrowIfNull(riskInsightDeviceRepository);
        ArgumentNullException.ThrowIfNull(riskInsightDataInformationRepository);
        ArgumentNullException.ThrowIfNull(quickFixEngineeringManager);
        ArgumentNullException.ThrowIfNull(assetFingerPrintRepository);
        ArgumentNullException.ThrowIfNull(safePassiveFingerprintResolver);

        _recognitionApiCommunicator = recognitionApiCommunicator;
        _deviceFingerPrintRepository = deviceFingerPrintRepository;
        _deviceRecognitionRepository = deviceRecognitionRepository;
        _assetRecognitionRepository = assetRecognitionRepository;
        _assetRepository = assetRepository;
        _assetRadarDeviceRepository = assetRadarDeviceRepository;
        _dbContextFactory = dbContextFactory;
        _dateTimeService = dateTimeService;
        _firstRunHelper = firstRunHelper;
        _recognitionQueueManager = recognitionQueueManager;
        _negotiatedTermsManager = negotiatedTermsManager;
        _scanConfig = scanConfig;
        _softwareRepository = softwareRepository;
        _assetMacAddressRepository = assetMacAddressRepository;
        _computersystemRepository = computersystemRepository;
        _riskInsightRepository = riskInsightRepository;
        _riskInsightDeviceRepository = riskInsightDeviceRepository;
        _riskInsightDataInformationRepository = riskInsightDataInformationRepository;
        _quickFixEngineeringManager = quickFixEngineeringManager;
        _assetFingerPrintRepository = assetFingerPrintRepository;
        _safePassiveFingerprintResolver = safePassiveFingerprintResolver;
    }

    /// <inheritdoc />
    public DeviceRecognition GetRecognizedDevice(string mac)
    {
        return _deviceRecognitionRepository.FindByMacAddress(mac, null);
    }

    /// <inheritdoc />
    public AssetRecognition GetRecognizedAsset(int assetId)
    {
        return _assetRecognitionRepository.GetByAssetId(assetId, null);
    }

    /// <inheritdoc />
    public void AddAssetAsFingerPrintIfNotExists(Asset asset, IDbContext context)
    {
        // The MAC comes from asset.Mac or the first AssetMacAddresses entry and passes through
        // MapMacAddress; an asset with neither gets no fingerprint.
        string mac = GetMacAddress(asset);
        if (string.IsNullOrEmpty(mac))
        {
            return;
        }

        // Existence is judged by asset id among MessageType 0 asset prints, the kind
        // CreateFingerPrint builds, so a print of another message type for the same asset does not
        // block this one.
        if (!DoesFingerPrintExists(asset.Id, context))
        {
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Adding asset as fingerprint for asset with Mac {mac} completed");

            IFingerPrint fingerPrint = CreateAssetFingerPrint(mac, asset);

            // Despite its name, this path saves the print at once through SaveFingerPrint and may
            // queue it for recognition in first-run mode.
            AddDeviceDataWithoutSave(fingerPrint, context);

            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Adding asset as fingerprint for asset with Mac {mac} completed");
        }
    }

    /// <inheritdoc />
    public void AddAssetRadarDeviceAsFingerPrintIfNotExists(AssetRadarDevice device, IDbContext context)
    {
        string mac = device.MacAddress;

        if (string.IsNullOrEmpty(mac))
        {
            return;
        }

        // Radar devices have no asset id, so existence is judged by MAC among MessageType 0 device
        // prints; the MAC is used as stored on the device, without MapMacAddress.
        if (!DoesFingerPrintExists(mac, context))
        {
            IFingerPrint fingerPrint = CreateAssetRadarFingerPrint(mac, device);

            AddDeviceDataWithoutSave(fingerPrint, context);

            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Adding asset as fingerprint for asset with Mac {mac} completed");
        }
    }

    private bool DoesFingerPrintExists(string mac, IDbContext context) => _deviceFingerPrintRepository.Any(x => x.MacAddress == mac && x.MessageType == 0, context);

    private bool DoesFingerPrintExists(int assetId, IDbContext context) => _assetFingerPrintRepository.Any(x => x.AssetId == assetId && x.MessageType == 0, context);

    /// <inheritdoc />
    public void AddAssetRadarDevicesAsFingerPrintWithoutSave(IList<AssetRadarDevice> assetRadarDevices, IDbContext context)
    {
        AddIdentifiersAsFingerPrintWithoutSave(assetRadarDevices, context, d => d.MacAddress, CreateAssetRadarFingerPrint);
    }

    /// <inheritdoc />
    public void AddAssetsAsFingerPrintWithoutSave(IList<Asset> assets, IDbContext context)
    {
        AddIdentifiersAsFingerPrintWithoutSave(assets, context, GetMacAddress, CreateAssetFingerPrint);
    }

    /// <summary>
    /// Adds a print for every identifier that has a MAC to the context without checking for an
    /// existing one and without saving, so the caller must save the context. Unlike the single-item
    /// methods above, nothing is queued for recognition here.
    /// </summary>
    private void AddIdentifiersAsFingerPrintWithoutSave<T>(ICollection<T> identifiers, IDbContext context,
        Func<T, string> macAddress, Func<string, T, IFingerPrint> createIFingerPrint)
    {
        int counter = 1;
        foreach (T identifier in identifiers)
        {
            string mac = macAddress(identifier);
            if (!string.IsNullOrEmpty(mac))
            {
                IFingerPrint fingerPrint = createIFingerPrint(mac, identifier);
                AddFingerPrintNoSave(fingerPrint, context);

                Logger.LogSection(LogSection.Recognition, LogLevel.Trace, $"Adding pingerprint for fingerprint with Mac {mac} completed");

                // The counter counts only identifiers that had a MAC. With 1200 identifiers that
                // all have one, the debug line is written at 500, 1000 and 1200.
                if (counter % 500 == 0 || counter == identifiers.Count)
                {
                    Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"{counter} fingerprints added");
                }

                counter++;
            }
        }
    }

    /// <summary>
    /// Asset prints carry the asset name as both NetBIOS host name and name in domain, and are tied
    /// to the asset through AssetId.
    /// </summary>
    private IFingerPrint CreateAssetFingerPrint(string mac, Asset asset)
    {
        NetbiosData netbiosData = new NetbiosData()
        {
            HostName = asset.AssetName,
            NameInDomain = asset.AssetName
        };

        return CreateFingerPrint(new AssetFingerPrint(_dateTimeService) { AssetId = asset.Id }, mac, netbiosData);
    }

    private IFingerPrint CreateAssetRadarFingerPrint(string mac, AssetRadarDevice device)
    {
        NetbiosData netbiosData = new NetbiosData()
        {
            HostName = device.DeviceName,
            NameInDomain = device.DeviceName
        };

        // Each call mints a new random DeviceId for the radar print.
        return CreateFingerPrint(new DeviceFingerPrint(_dateTimeService) { DeviceId = Guid.NewGuid() }, mac, netbiosData);
    }

    /// <summary>
    /// Fills the shared fields of a synthetic print: marked dirty, MessageType 0, and by default
    /// Protocol 0 with empty Data. When the NetBIOS data is not empty it is stored as JSON without
    /// null members and the protocol becomes Netbios.
    /// </summary>
    private static IFingerPrint CreateFingerPrint(IFingerPrint fingerPrint, string mac, NetbiosData netbiosData)
    {
        fingerPrint.IsDirty = true;
        fingerPrint.MacAddress = mac;
        fingerPrint.Data = String.Empty;
        fingerPrint.MessageType = 0;
        fingerPrint.Protocol = 0;
        if (!netbiosData.IsEmpty())
        {
            fingerPrint.Data = JsonSerializers.SerializeObjectWithoutNullValues(netbiosData);
            fingerPrint.Protocol = (int)(CaptureProtocol.Netbios);
        }

        return fingerPrint;
    }

    /// <inheritdoc />
    public bool AddDeviceData(CaptureDetailsData detailsData, string macAddress, IDbContext context)
    {
        // MapMacAddress swaps the NullMac value for its replacement before any lookup, so both
        // spellings land on the same stored print.
        macAddress = MapMacAddress(macAddress);
        bool changed = false;
        // A print is added only when none exists with the same MAC, protocol and message type; on
        // a duplicate nothing is written and the method returns false.
        if (!string.IsNullOrEmpty(macAddress) &&
            !_deviceFingerPrintRepository.DoesFingerPrintExists(macAddress, (int)detailsData.Protocol, detailsData.MessageType, context))
        {
            DeviceFingerPrint print = DeviceFingerPrintMapper.MapFromCaptureDetails(detailsData, _dateTimeService, macAddress);
            print.IsDirty = true;
            IFingerPrint addedFingerPrint = AddDeviceDataWithoutSave(print, context);
            // The new id is written back into detailsData, so a later UpdateDeviceData on the same
            // object updates this row by id instead of looking it up again.
            detailsData.Id = addedFingerPrint.Id;
            changed = true;
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug,
                $"Adding finger print for fingerprint with Mac {macAddress} and protocol {EnumHelper.GetDescription(detailsData.Protocol)} completed");
        }

        return changed;
    }

    /// <inheritdoc />
    public IFingerPrint AddDeviceData(DeviceFingerPrint print, IDbContext context)
    {
        // Unlike the overload above, no existence check is made; SaveFingerPrint adds the print
        // when its Id is 0 and updates it otherwise.
        print.MacAddress = MapMacAddress(print.MacAddress);
        print.IsDirty = true;
        print.LastChanged = _dateTimeService.GetDatabaseDateTime();
        IFingerPrint addedFingerPrint = AddDeviceDataWithoutSave(print, context);
        Logger.LogSection(LogSection.Recognition, LogLevel.Debug,
            $"Adding finger print for fingerprint with Mac {print.MacAddress} and protocol {EnumHelper.GetDescription((CaptureProtocol)print.Protocol)} completed");
        return addedFingerPrint;
    }

    /// <inheritdoc />
    public IList<DeviceFingerPrint> FetchAllFingerPrints(IDbContext context)
    {
        return _deviceFingerPrintRepository.GetAllAsNoTracking(context);
    }

    /// <inheritdoc />
    public IList<DeviceFingerPrint> FetchFingerPrintsByMacAddresses(List<string> macAddresses, IDbContext context)
    {
        // Null or empty input yields an empty list without touching the repository.
        if (macAddresses == null || macAddresses.Count == 0)
        {
            return new List<DeviceFingerPrint>();
        }

        List<DeviceFingerPrint> result = new();

        // GetRange takes at most RecognitionBatchSize items starting at i; with 2500 MACs the
        // chunks cover 0–999, 1000–1999 and 2000–2499, three queries whose results are appended in
        // order.
        for (int i = 0; i < macAddresses.Count; i += RecognitionBatchSize)
        {
            List<string> chunk = macAddresses.GetRange(i, Math.Min(RecognitionBatchSize, macAddresses.Count - i));
            result.AddRange(_deviceFingerPrintRepository.GetByMacAddresses(chunk, context));
        }

        return result;
    }

    /// <inheritdoc />
    public bool UpdateDeviceData(IScanningAsset scanningAsset, CaptureProtocol captureProtocol, string newData, IDbContext context)
    {
        // Null assets and ids below 1 return false before anything is read.
        if (scanningAsset == null || scanningAsset.AssetIdNumeric < 1)
        {
            return false;
        }

        bool changed = false;

        // Whitespace-only data and assets without any MAC are ignored. The GetMacAddress overload
        // used here does not apply MapMacAddress, so the MAC is stored as the asset reports it.
        if (scanningAsset != null && !string.IsNullOrWhiteSpace(newData))
        {
            string mac = GetMacAddress(scanningAsset);
            if (!string.IsNullOrEmpty(mac))
            {
                AssetFingerPrint fingerPrint = GetFingerPrintByAssetId(scanningAsset.AssetIdNumeric, captureProtocol, context);

                // changed is set once a MAC is found, before UpdateSnmpRecognitionData runs, so
                // the method reports true even when the stored data already equals newData and
                // nothing is written.
                changed = true;
                UpdateSnmpRecognitionData(scanningAsset.AssetIdNumeric, mac, captureProtocol, newData, context, fingerPrint);
            }
        }

        return changed;
    }

    /// <inheritdoc />
    public bool UpdateDeviceData(CaptureDetailsData detailsData, string macAddress, IDbContext context)
    {
        macAddress = MapMacAddress(macAddress);
        bool changed = false;
        if (!string.IsNullOrEmpty(macAddress))
        {
            // Id 0 means this capture has no known row, so the print is looked up by MAC, protocol
            // and message type and then added or updated. A nonzero Id, set by an earlier add, is
            // fetched directly by id.
            changed = detailsData.Id == 0 ? AddOrUpdateFingerPrint(detailsData, macAddress, context) : UpdateFingerPrint(detailsData, context);

            if (changed)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debug,
                    $"Updated finger print for fingerprint with Mac {macAddress} and protocol {(detailsData.Protocol)} completed");
            }
        }

        return changed;
    }

    /// <inheritdoc />
    public SystemRecognitionData GetSystemRecognitionData(int assetId, CaptureProtocol protocol, IDbContext context)
    {
        return _deviceFingerPrintRepository.GetSystemRecognitionData(assetId, (int)protocol, context);
    }

    /// <inheritdoc />
    public SystemRecognitionData GetSystemRecognitionData(int assetId, CaptureProtocol protocol, IDbConnection connection)
    {
        return _deviceFingerPrintRepository.GetSystemRecognitionData(assetId, (int)protocol, connection);
    }

    /// <inheritdoc />
    public async Task<RecognizedBatch> SendToApiForRecognition(IList<SystemRecognitionQueue> queueItems, RecognitionConfiguration config, IDbContext context = null)
    {
        // A null or empty batch returns RecognizedBatch.Empty without opening a context.
        if (queueItems == null || !queueItems.Any())
        {
            return RecognizedBatch.Empty;
        }

        var dbcontextManager = new ContextManager(_dbContextFactory, context);

        using (dbcontextManager)
        {
            // Devices are recognized before assets, on the same context and one after the other;
            // an exception in the device step propagates and the assets are not processed.
            IReadOnlyCollection<string> devices = await RecognizeDevices(dbcontextManager, config, queueItems);
            IReadOnlyCollection<int> assets = await RecognizeAssets(dbcontextManager, config, queueItems);

            RecognizedBatch recognizedBatch = new RecognizedBatch(assets, devices);

            return recognizedBatch;
        }
    }

    /// <summary>
    /// Saves the print first and checks the gates only in first-run mode; outside it the saved
    /// print is returned at once. In first-run mode a missing license or disabled asset recognition
    /// only logs, found negotiated terms queue nothing, and missing terms queue the print with
    /// Normal priority.
    /// </summary>
    private IFingerPrint AddDeviceDataWithoutSave(IFingerPrint print, IDbContext context)
    {
        var addedFingerPrint = this.SaveFingerPrint(print, context);

        if (_firstRunHelper.IsSystemInFirstRunMode().Not())
        {
            return addedFingerPrint;
        }

        if (!_scanConfig.LicenseCache.License.HasAccessToFeatures())
        {
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, "The license is not imported or expired!");
        }
        else if (!_scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition)
        {
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, "EnableAssetRecognition is false for this server!");
        }
        else if (!HasNegotiatedTermsAndDisableServersIfNeeded())
        {
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, print.CreateLoggingMessage("The negotiated terms are not met, the operation is not allowed"));
            _recognitionQueueManager.EnqueueForFingerPrint(print, RecognitionQueuePriority.Normal, context);
        }

        return addedFingerPrint;
    }

    /// <summary>
    /// Adds a new finger print or updates an existing one and saves the changes.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="fingerPrint"></param>
    /// <param name="context"></param>
    /// <returns></returns>
    private IFingerPrint SaveFingerPrint<T>(T fingerPrint, IDbContext context) where T : IFingerPrint
    {
        // Id 0 means new: the print is added and SaveChanges is called on the manager's context.
        // Any other Id is updated through the repository matching its concrete type, with the
        // context argument the caller passed.
        ContextManager dbContextManager = new ContextManager(_dbContextFactory, context);
        IFingerPrint saved;

        using (dbContextManager)
        {
            if (fingerPrint.Id == 0)
            {
                var addedFingerPRint = this.AddFingerPrintNoSave(fingerPrint, dbContextManager.Context);
                dbContextManager.Context.SaveChanges();
                saved = addedFingerPRint;
            }
            else
            {
                if (fingerPrint is DeviceFingerPrint deviceFingerPrint)
                {
                    _deviceFingerPrintRepository.UpdateAndSave(deviceFingerPrint, context);
                }
                else if (fingerPrint is AssetFingerPrint assetFingerPrint)
                {
                    _assetFingerPrintRepository.UpdateAndSave(assetFingerPrint, context);
                }
                else
                {
                    throw new ArgumentException(fingerPrint.GetType().Name + " is not a valid IFingerPrint");
                }

                saved = fingerPrint;
            }
        }

        return saved;
    }

    /// <summary>
    /// Dispatches on the concrete type because device and asset prints live in separate
    /// repositories; any other IFingerPrint implementation throws ArgumentException. Callers read
    /// the new Id from the entity the repository returns.
    /// </summary>
    private IFingerPrint AddFingerPrintNoSave<T>(T fingerPrint, IDbContext context) where T : IFingerPrint
    {
        if (fingerPrint is DeviceFingerPrint deviceFingerPrint)
        {
            return _deviceFingerPrintRepository.AddNoSave(deviceFingerPrint, context);
        }
        else if (fingerPrint is AssetFingerPrint assetFingerPrint)
        {
            return _assetFingerPrintRepository.AddNoSave(assetFingerPrint, context);
        }
        else
        {
            throw new ArgumentException(fingerPrint.GetType().Name + " is not a valid IFingerPrint");
        }
    }

    /// <summary>
    /// Opens its own context rather than using the caller's. When negotiated terms exist it fills
    /// them in if unset, turns off device recognition on all scan servers and returns true;
    /// otherwise it returns false and changes nothing.
    /// </summary>
    private bool HasNegotiatedTermsAndDisableServersIfNeeded()
    {
        var dbcontextManager = new ContextManager(_dbContextFactory, context: null);
        using (dbcontextManager)
        {
            if (_negotiatedTermsManager.HasNegotiatedTerms(dbcontextManager.Context))
            {
                _negotiatedTermsManager.UpdateNegotiatedTermsIfNotSet(dbcontextManager.Context);
                _negotiatedTermsManager.DisableDeviceRecognitionForAllScanServers(dbcontextManager.Context);
                Logger.LogSection(LogSection.Recognition, LogLevel.Debug, "Negotiated terms found!");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds a new asset print when none exists for this asset and protocol; otherwise Data is
    /// rewritten only when it differs by ordinal comparison, and an identical print is left
    /// untouched.
    /// </summary>
    private void UpdateSnmpRecognitionData(int asset, string mac, CaptureProtocol protocol, string newData, IDbContext context, AssetFingerPrint existing)
    {
        if (existing == null)
        {
            this.AddAssetFingerprint(asset, mac, protocol, newData, context);
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Adding finger print for fingerprint with Mac {mac} and protocol {protocol} completed");
        }
        else if (existing.Data != newData)
        {
            UpdateFingerPrint(existing, newData, context);
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Updated protocol data for provider with Mac {mac} and protocol {protocol} completed");
        }
    }

    /// <summary>
    /// Compares case-insensitively with NullMac and returns NullMacReplacement on a match; any
    /// other value, including null or empty, passes through unchanged.
    /// </summary>
    private static string MapMacAddress(string mac)
    {
        if (StringExtensions.CaseInsensitiveEquals(NullMac, mac))
        {
            mac = NullMacReplacement;
        }

        return mac;
    }

    /// <summary>
    /// Falls back to the first entry of MacAddresses when Mac is null or empty; the result is not
    /// mapped.
    /// </summary>
    private static string GetMacAddress(IScanningAsset scanningAsset)
    {
        string mac = scanningAsset.Mac;
        if (string.IsNullOrEmpty(mac))
        {
            mac = scanningAsset.MacAddresses.GetFirst();
        }

        return mac;
    }

    /// <summary>
    /// Falls back to the first AssetMacAddresses entry, tolerating a null collection, and maps the
    /// result so callers see the same value AddDeviceData would store.
    /// </summary>
    private static string GetMacAddress(Asset asset)
    {
        string mac = asset.Mac;

        if (string.IsNullOrEmpty(mac))
        {
            mac = asset.AssetMacAddresses?.FirstOrDefault()?.Mac;
        }

        return MapMacAddress(mac);
    }

    /// <summary>
    /// Returns the first asset print for this asset and protocol, of any message type, or null.
    /// </summary>
    private AssetFingerPrint GetFingerPrintByAssetId(int assetId, CaptureProtocol protocol, IDbContext context) => _assetFingerPrintRepository.FirstOrDefault(x => x.AssetId == assetId && x.Protocol == (int)protocol, context);

    /// <summary>
    /// Loads every device print for the MAC, takes the first non-null DeviceId among them and the
    /// first print of the requested protocol, and copies that DeviceId onto the print; either tuple
    /// member can be null.
    /// </summary>
    private (Guid? deviceId, DeviceFingerPrint fingerPrint) GetFingerPrintByMacAddress(string macAddress, CaptureProtocol protocol, IDbContext context)
    {
        var devicefingerprints = _deviceFingerPrintRepository.FindBy(x => x.MacAddress == macAddress, context).ToList();
        var deviceId = devicefingerprints.FirstOrDefault(x => x.DeviceId != null)?.DeviceId;
        var fingerPrint = devicefingerprints.FirstOrDefault(x => x.Protocol == (int)protocol);
        if (deviceId.HasValue && fingerPrint != null)
        {
            fingerPrint.DeviceId = deviceId;
        }

        return (deviceId, fingerPrint);
    }

    /// <summary>
    /// An existing print already has a nonzero Id, so SaveFingerPrint takes its update branch;
    /// LastChanged uses database time.
    /// </summary>
    private void UpdateFingerPrint(IFingerPrint existing, string newData, IDbContext context)
    {
        existing.Data = newData;
        existing.IsDirty = true;
        existing.LastChanged = _dateTimeService.GetDatabaseDateTime();
        SaveFingerPrint(existing, context);
    }

    /// <summary>
    /// Builds an asset print for the given protocol with the raw data and sends it through
    /// AddDeviceDataWithoutSave, so it is saved at once and may be queued in first-run mode.
    /// </summary>
    private void AddAssetFingerprint(int assetId, string mac, CaptureProtocol protocol, string data, IDbContext context)
    {
        AssetFingerPrint fingerPrint = new AssetFingerPrint(_dateTimeService)
        {
            MacAddress = mac,
            AssetId = assetId,
            Protocol = (int)protocol,
            Data = data,
            IsDirty = true
        };

        AddDeviceDataWithoutSave(fingerPrint, context);
    }

    private bool AddOrUpdateFingerPrint(CaptureDetailsData detailsData, string macAddress, IDbContext context)
    {
        bool changed;
        // GetUniqueFingerPrint keys on MAC, protocol and message type, the same triple
        // AddDeviceData checks, so add and update agree on which row a capture belongs to.
        DeviceFingerPrint existing = _deviceFingerPrintRepository.GetUniqueFingerPrint(macAddress, (int)detailsData.Protocol, detailsData.MessageType, context);
        if (existing == null)
        {
            AddDeviceFingerPrint(detailsData, macAddress, context);
            changed = true;
        }
        else
        {
            changed = UpdateFingerPrint(existing, detailsData, context);
        }

        return changed;
    }

    /// <summary>
    /// Data is compared case-insensitively, so a capture that differs only in letter case counts as
    /// unchanged and is not written.
    /// </summary>
    private bool UpdateFingerPrint(DeviceFingerPrint existing, CaptureDetailsData detailsData, IDbContext context)
    {
        Logger.LogSection(LogSection.Recognition, LogLevel.Debug, "Updating existing finger print");
        // The id is copied back even when nothing changes, so the next update for this capture
        // goes straight to the by-id path.
        detailsData.Id = existing.Id;
        bool changed = false;
        if (!StringExtensions.CaseInsensitiveEquals(existing.Data, detailsData.Data))
        {
            existing.Data = detailsData.Data;
            existing.IsDirty = true;
            existing.LastChanged = _dateTimeService.GetDatabaseDateTime();
            _deviceFingerPrintRepository.UpdateAndSave(existing, context);
            changed = true;
        }

        return changed;
    }

    private void AddDeviceFingerPrint(CaptureDetailsData detailsData, string macAddress, IDbContext context)
    {
        Logger.LogSection(LogSection.Recognition, LogLevel.Debug, "Adding new finger print");
        DeviceFingerPrint print = DeviceFingerPrintMapper.MapFromCaptureDetails(detailsData, _dateTimeService, macAddress);
        print.IsDirty = true;
        print.LastChanged = _dateTimeService.GetDatabaseDateTime();
        IFingerPrint addedFingerPrint = AddDeviceDataWithoutSave(print, context);
        detailsData.Id = addedFingerPrint.Id;
    }

    /// <summary>
    /// Expects detailsData.Id to name a stored device print.
    /// </summary>
    private bool UpdateFingerPrint(CaptureDetailsData detailsData, IDbContext context)
    {
        DeviceFingerPrint existing = _deviceFingerPrintRepository.FirstOrDefault(x => x.Id == detailsData.Id, context);
        return UpdateFingerPrint(existing, detailsData, context);
    }

    /// <summary>
    /// Only queue items with an AssetId take part here; items holding only a MAC are handled by
    /// RecognizeDevices.
    /// </summary>
    private async Task<IReadOnlyCollection<int>> RecognizeAssets(ContextManager dbcontextManager, RecognitionConfiguration config, IList<SystemRecognitionQueue> queueItems)
    {
        var assetIds = queueItems
            .Where(x => x.AssetId != null)
            .Select(x => x.AssetId.Value)
            .ToList();

        if (assetIds.Count == 0)
        {
            return Array.Empty<int>();
        }

        var fingerPrints = _assetFingerPrintRepository.GetByAssetIds(assetIds, dbcontextManager.Context);
        // Keyed by AssetId with ToDictionary, so the repository must return one row per asset; a
        // duplicate would throw ArgumentException.
        var queueAssetByAssetId = _assetRepository
            .GetAssetRecognitionInfo(assetIds, dbcontextManager.Context)
            .ToDictionary(queueItem => queueItem.AssetId, queueItem => queueItem);

        var unmatchedAssetIds = new List<int>();

        // Asset prints are grouped per asset and paired with that asset's recognition row; groups
        // with no row are collected in unmatchedAssetIds for the warning below and dropped. The
        // side effect inside Where runs once per group because ToDictionary enumerates the query
        // once.
        var recognitionInfoByAssetId = fingerPrints
            .GroupBy(x => x.AssetId)
            .Where(g => g.Any())
            .Select(g => (FingerPrints: g, Identifier: queueAssetByAssetId.GetValueOrDefault(g.Key)))
            .Where(x =>
            {
                if (x.Identifier == null)
                {
                    unmatchedAssetIds.Add(x.FingerPrints.Key);
                    return false;
                }

                return true;
            })
            .ToDictionary(x => x.FingerPrints.Key, x => CreateRecognitionInfo(x.FingerPrints, x.Identifier));

        if (unmatchedAssetIds.Count > 0)
        {
            Logger.LogSection(LogSection.Recognition, LogLevel.Warning,
                $"Recognition info is missing for {unmatchedAssetIds.Count} assets with finger prints, asset ids: {string.Join(", ", unmatchedAssetIds)}");
        }

        // Merging runs before the empty check, so an asset with no asset prints but with device
        // prints on its MACs can still be recognized; newFingerPrints holds those device prints.
        var newFingerPrints = MergeFingerPrintsWithRecognitionInfo(recognitionInfoByAssetId, assetIds, queueAssetByAssetId, dbcontextManager.Context);

        if (recognitionInfoByAssetId.Count == 0)
        {
            return Array.Empty<int>();
        }

        Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Started asset recognition for {recognitionInfoByAssetId.Count} assets");

        // All infos go to the API in one call, and only AssetRecognition results are kept from the
        // response.
        var result = await _recognitionApiCommunicator.GetRecognitionResults(recognitionInfoByAssetId.Values, config, RecognitionTargetType.Asset);
        var assetRecognitions = result.OfType<AssetRecognition>().ToList();

        // Maps RecognitionDeviceId to the asset row, so two assets sharing a RecognitionDeviceId
        // would make ToDictionary throw. SaveAssetRecognition uses this map to turn each result's
        // DeviceId into an AssetId.
        var assetIdToExistingAssetRecognitionDeviceId = queueAssetByAssetId.Values.ToDictionary(info => info.RecognitionDeviceId, info => info);

        SaveAssetRecognition(assetRecognitions, assetIdToExistingAssetRecognitionDeviceId, dbcontextManager.Context);

        // The asset prints and the merged device prints are saved together with IsDirty cleared.
        // Example: 3 asset prints and 2 merged device prints give a list of 5, split by type into
        // one device save and one asset save.
        List<IFingerPrint> allFingerPrints = new List<IFingerPrint>(fingerPrints.Count + newFingerPrints.Count);
        allFingerPrints.AddRange(fingerPrints);
        foreach (var fingerPrint in newFingerPrints)
        {
            allFingerPrints.Add(fingerPrint);
        }

        FingerPrintsAddOrUpdate(allFingerPrints, dbcontextManager.Context);

        // Returns each positive AssetId once; results whose mapped AssetId is 0 or less are left
        // out.
        return assetRecognitions.Select(x => x.AssetId).Where(x => x > 0).Distinct().ToList();
    }

    /// <summary>
    /// Follows the same steps as RecognizeAssets for MAC-keyed device prints, without the merge
    /// step.
    /// </summary>
    private async Task<IReadOnlyCollection<string>> RecognizeDevices(ContextManager dbcontextManager, RecognitionConfiguration config, IEnumerable<SystemRecognitionQueue> queueItems)
    {
        var macAddresses = queueItems
            .Where(x => x.MacAddress != null)
            .Select(x => x.MacAddress)
            .ToList();

        if (macAddresses.Count == 0)
        {
            return Array.Empty<string>();
        }

        var fingerPrints = _deviceFingerPrintRepository.GetByMacAddresses(macAddresses, dbcontextManager.Context);
        // Last-seen times come from both assets and radar devices with these MACs; Union drops
        // exact duplicate entries, and the lookup keeps every remaining time per MAC.
        var lastSeen = _assetRepository.GetLastSeenByMacAddresses(macAddresses, dbcontextManager.Context)
            .Union(_assetRadarDeviceRepository.GetLastSeenByMacAddresses(macAddresses, dbcontextManager.Context));
        var lastSeenByMacAddress = lastSeen
            .ToLookup(info => info.MacAddress, info => info.LastSeen);

        // One RecognitionInfo is built per MAC that has prints; queued MACs with no prints are not
        // sent.
        Dictionary<string, RecognitionInfo> recognitionInfoByMacAddress = fingerPrints
            .GroupBy(x => x.MacAddress)
            .Where(x => x.Any())
            .ToDictionary(
                x => x.Key,
                x => CreateRecognitionInfo(x, lastSeenByMacAddress));

        if (recognitionInfoByMacAddress.Count == 0)
        {
            return Array.Empty<string>();
        }

        Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Started device recognition for {recognitionInfoByMacAddress.Count} devices");

        var result = await _recognitionApiCommunicator.GetRecognitionResults(recognitionInfoByMacAddress.Values, config, RecognitionTargetType.Device);
        var deviceRecognitions = result.OfType<DeviceRecognition>().ToList();

        // Recognitions are saved before the prints, so if saving recognitions throws, the stored
        // prints are left as they were.
        SaveDeviceRecognition(deviceRecognitions, dbcontextManager.Context);
        List<IFingerPrint> allFingerprints = new List<IFingerPrint>(fingerPrints.Count);
        allFingerprints.AddRange(fingerPrints);
        FingerPrintsAddOrUpdate(allFingerprints, dbcontextManager.Context);

        // Returns the distinct non-empty MACs of the results, ignoring case, so two results
        // differing only in letter case count once.
        return deviceRecognitions.Select(x => x.MacAddress).Where(x => !String.IsNullOrEmpty(x)).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
    }

    /// <summary>
    /// Takes the latest last-seen time for the MAC, or DateTime.MinValue when none is known, which
    /// GetRecognitionState treats as recent.
    /// </summary>
    private RecognitionInfo CreateRecognitionInfo(IGrouping<string, DeviceFingerPrint> group, ILookup<string, DateTime> lastSeen)
    {
        DateTime lastSeenForMac = lastSeen[group.Key].DefaultIfEmpty(DateTime.MinValue).Max();
        return new RecognitionInfo()
        {
            MacAddress = group.Key,
            DeviceFingerPrints = new List<IFingerPrint>(group),
            State = GetRecognitionState(lastSeenForMac)
        };
    }

    /// <summary>
    /// Asset infos carry the recognition device id and the MAC of the group's first print; the
    /// state comes from the asset row's LastSeen, not from the prints.
    /// </summary>
    private RecognitionInfo CreateRecognitionInfo(IGrouping<int, AssetFingerPrint> group, AssetRecognitionIdentifier assetRecognitionIdentifier)
    {
        DateTime lastSeenForAsset = assetRecognitionIdentifier.LastSeen;
        return new RecognitionInfo()
        {
            DeviceId = assetRecognitionIdentifier.RecognitionDeviceId,
            AssetId = group.Key,
            MacAddress = group.First().MacAddress,
            DeviceFingerPrints = new List<IFingerPrint>(group),
            State = GetRecognitionState(lastSeenForAsset)
        };
    }

    /// <summary>
    /// Each MAC of the requested assets is resolved to at most one asset, and the device prints on
    /// those MACs are appended to that asset's RecognitionInfo. Returns only the prints appended
    /// here.
    /// </summary>
    private List<DeviceFingerPrint> MergeFingerPrintsWithRecognitionInfo(Dictionary<int, RecognitionInfo> recognitionInfoByAssetId, IReadOnlyCollection<int> assetIds,
        IReadOnlyDictionary<int, AssetRecognitionIdentifier> queueAssetByAssetId, IDbContext context)
    {
        List<DeviceFingerPrint> newFingerPrints = new List<DeviceFingerPrint>();
        if (assetIds == null || assetIds.Count == 0)
        {
            return newFingerPrints;
        }

        var macAddresses = _assetMacAddressRepository.GetAllMacAddressesByAssetIds(assetIds, context);
        // ResolveUniqueAssetIds returns a MAC-to-asset-id map; an empty map ends the merge with
        // nothing added.
        var fingerPrintMacAddresses = _safePassiveFingerprintResolver.ResolveUniqueAssetIds(macAddresses.Select(x => x.Mac), context);
        if (fingerPrintMacAddresses.Count == 0)
        {
            return newFingerPrints;
        }

        // Reuses assetIds when it is already a set, otherwise copies it into a HashSet for
        // constant-time Contains.
        ISet<int> requestedAssetIds = assetIds is ISet<int> set ? set : new HashSet<int>(assetIds);
        var fingerPrintsEligibleForAssetIds = fingerPrintMacAddresses
            .Where(x => requestedAssetIds.Contains(x.Value))
            .ToDictionary(x => x.Key, x => x.Value, StringComparer.OrdinalIgnoreCase);

        // Target all fingerprint identifiers linked to the affected assets.
        if (fingerPrintsEligibleForAssetIds.Count == 0)
        {
            return newFingerPrints;
        }

        var fingerPrints = _deviceFingerPrintRepository.GetByMacAddresses(fingerPrintsEligibleForAssetIds.Keys.ToList(), context);
        if (fingerPrints == null || fingerPrints.Count == 0)
        {
            return newFingerPrints;
        }

        var fingerPrintsWithMac = fingerPrints.GroupBy(x => x.MacAddress, StringComparer.OrdinalIgnoreCase);
        foreach (var macGroup in fingerPrintsWithMac)
        {
            if (!fingerPrintsEligibleForAssetIds.TryGetValue(macGroup.Key, out var matchingAssetId))
            {
                continue;
            }

            // An asset with device prints but no asset prints has no info yet; one is built from
            // its queue row, and the MAC is skipped if the asset has no row.
            if (!recognitionInfoByAssetId.TryGetValue(matchingAssetId, out var recognitionInfo))
            {
                if (queueAssetByAssetId == null || !queueAssetByAssetId.TryGetValue(matchingAssetId, out var rowFromAssets))
                {
                    continue;
                }
                recognitionInfo = InitializeRecognitionInfo(matchingAssetId, macGroup.Key, rowFromAssets);
                recognitionInfoByAssetId[matchingAssetId] = recognitionInfo;
            }

            // Each asset keeps one print per (Protocol, MessageType) pair, and its own prints take
            // precedence. Example: an asset already holding a (P, 0) print, given a MAC group with
            // (P, 0) and (Q, 0) prints, gains only the (Q, 0) print, so fingerPrintsAdded is 1.
            var existingProtocolTypes = new HashSet<(int Protocol, int MessageType)>(recognitionInfo.DeviceFingerPrints.Select(x => (x.Protocol, x.MessageType)));
            int fingerPrintsAdded = 0;
            foreach (var fingerPrint in macGroup)
            {
                if (!existingProtocolTypes.Add((fingerPrint.Protocol, fingerPrint.MessageType)))
                {
                    continue;
                }

                recognitionInfo.DeviceFingerPrints.Add(fingerPrint);
                newFingerPrints.Add(fingerPrint);
                fingerPrintsAdded++;
            }

            if (fingerPrintsAdded > 0)
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Added {fingerPrintsAdded} FingerprintIdentifiers to recognition info for the mac address [{macGroup.Key}] and asset id [{matchingAssetId}]");
            }
            else
            {
                Logger.LogSection(LogSection.Recognition, LogLevel.Trace, $"No new FingerprintIdentifiers added to recognition info for the mac address [{macGroup.Key}] and asset id [{matchingAssetId}]");
            }
        }

        return newFingerPrints;
    }

    private RecognitionInfo InitializeRecognitionInfo(int assetId, string macAddress, AssetRecognitionIdentifier rowFromAssets)
    {
        return new RecognitionInfo()
        {
            DeviceId = rowFromAssets.RecognitionDeviceId,
            AssetId = assetId,
            MacAddress = macAddress,
            DeviceFingerPrints = new List<IFingerPrint>(),
            State = GetRecognitionState(rowFromAssets.LastSeen)
        };
    }

    /// <summary>
    /// The cutoff is database time minus 14 days. A last-seen 3 days ago gives
    /// DeviceLastSeenWithingTwoWeeks and one 20 days ago gives DeviceLastSeenOverTwoWeeks. Exactly
    /// 14 days ago is not later than the cutoff and also gives the over value, while
    /// DateTime.MinValue counts as recent.
    /// </summary>
    internal string GetRecognitionState(DateTime lastSeen)
    {
        DateTime minLastSeen = _dateTimeService.GetDatabaseDateTime().AddDays(-14);

        if (lastSeen > minLastSeen || lastSeen == DateTime.MinValue)
        {
            return DeviceLastSeenWithingTwoWeeks;
        }

        return DeviceLastSeenOverTwoWeeks;
    }

    /// <summary>
    /// Clears IsDirty on every print before saving, then saves device and asset prints through
    /// their own repositories; either save is skipped when its list is empty.
    /// </summary>
    private void FingerPrintsAddOrUpdate(IList<IFingerPrint> fingerPrints, IDbContext context)
    {
        foreach (IFingerPrint fingerPrint in fingerPrints)
        {
            fingerPrint.IsDirty = false;
        }

        List<DeviceFingerPrint> deviceFingerPrints = fingerPrints.OfType<DeviceFingerPrint>().ToList();
        if (deviceFingerPrints.Count > 0)
        {
            _deviceFingerPrintRepository.AddOrUpdateAndSave(deviceFingerPrints, context);
        }

        List<AssetFingerPrint> assetFingerPrints = fingerPrints.OfType<AssetFingerPrint>().ToList();
        if (assetFingerPrints.Count > 0)
        {
            _assetFingerPrintRepository.AddOrUpdateAndSave(assetFingerPrints, context);
        }
    }

    /// <summary>
    /// Existing rows are fetched by MAC and reused by UpdateRecognitionIfNeeded, so each result
    /// either updates its row or becomes a new one.
    /// </summary>
    private void SaveDeviceRecognition(ICollection<DeviceRecognition> recognitions, IDbContext context)
    {
        using (new PerformanceLogging(perfTime =>
            Logger.LogSection(LogSection.Recognition, LogLevel.Trace, $"Saving {recognitions.Count} DeviceRecognitions took: {perfTime}")))
        {
            var existingRecognitions = _deviceRecognitionRepository.FindByMacAddresses(recognitions.Select(x => x.MacAddress).ToList(), context);

            _deviceRecognitionRepository.AddOrUpdateAndSave(recognitions.Select(recognition => UpdateRecognitionIfNeeded(recognition, existingRecognitions)).ToList(), context);

            // The created count is taken as results minus rows found. Example: 10 results with 4
            // existing rows logs 6 created and 4 updated.
            int newdevicerecognitioncounter = existingRecognitions.Count;
            var olddevicerecognitioncounter = recognitions.Count - newdevicerecognitioncounter;
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"{olddevicerecognitioncounter} device recognitions were created");

            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"{newdevicerecognitioncounter} device recognitions were updated");
        }
    }

    /// <summary>
    /// Rewrites each result's AssetId from the identifier map keyed by DeviceId, then updates or
    /// creates one recognition row per asset.
    /// </summary>
    private void SaveAssetRecognition(ICollection<AssetRecognition> recognitions, Dictionary<Guid, AssetRecognitionIdentifier> assetRecognitions, IDbContext context)
    {
        using (new PerformanceLogging(perfTime =>
                   Logger.LogSection(LogSection.Recognition, LogLevel.Trace, $"Saving {recognitions.Count} AssetRecognitions took: {perfTime}")))
        {
            foreach (var assetRecognition in recognitions)
            {
                // Each result must carry a DeviceId that is a key of the map; a null DeviceId or
                // an unknown one throws.
                assetRecognition.AssetId = assetRecognitions[assetRecognition.DeviceId.Value].AssetId;
            }

            var assetIds = recognitions.Select(x => x.AssetId).ToList();
            var existingRecognitionsByAssetId = _assetRecognitionRepository.GetByAssetIds(assetIds, context);

            _assetRecognitionRepository.AddOrUpdateAndSave(recognitions.Select(recognition => UpdateRecognitionIfNeeded(recognition, existingRecognitionsByAssetId, assetRecognitions)).ToList(), context);
            int olddevicerecognitioncounter = recognitions.Count - existingRecognitionsByAssetId.Count;
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"{olddevicerecognitioncounter} asset recognitions were created");

            int newdevicerecognitioncounter = existingRecognitionsByAssetId.Count;
            Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"{newdevicerecognitioncounter} asset recognitions were updated");
        }
    }

    /// <summary>
    /// Reuses the stored row for the asset or starts a new one with the asset id; MacAddress is
    /// copied separately because CopyData does not include it.
    /// </summary>
    private AssetRecognition UpdateRecognitionIfNeeded(AssetRecognition recognition, Dictionary<int, AssetRecognition> existingRecognitionsByAssetId, Dictionary<Guid, AssetRecognitionIdentifier> assetRecognitions)
    {
        existingRecognitionsByAssetId.TryGetValue(recognition.AssetId, out var existing);

        if (existing == null)
        {
            existing = new AssetRecognition() { AssetId = recognition.AssetId };
        }

        existing.MacAddress = recognition.MacAddress;

        this.CopyData(existing, recognition);
        return existing;
    }

    /// <summary>
    /// The lookup ignores case, while new rows store the MAC in upper case.
    /// </summary>
    private DeviceRecognition UpdateRecognitionIfNeeded(DeviceRecognition recognition, IList<DeviceRecognition> existingRecognitions)
    {
        // When several stored rows match, the first one is updated.
        DeviceRecognition existing = existingRecognitions.FirstOrDefault(x => string.Equals(x.MacAddress, recognition.MacAddress, StringComparison.OrdinalIgnoreCase));

        if (existing == null)
        {
            existing = new DeviceRecognition();
            existing.MacAddress = recognition.MacAddress.ToUpper();
        }

        this.CopyData(existing, recognition);

        return existing;
    }

    /// <summary>
    /// Only writes the timing line for a fingerprint save; it shares its name with the instance
    /// overload that does the saving.
    /// </summary>
    private static void FingerPrintsAddOrUpdate(TimeSpan perfTime, int fingerPrintsCount)
    {
        Logger.LogSection(LogSection.Recognition, LogLevel.Debug, $"Saving {fingerPrintsCount} fingerprints took: {perfTime}");
    }

    /// <summary>
    /// RecognitionDate is always set to the current UTC time, not copied from the source. Fields
    /// not listed here, such as ids and MacAddress, keep the target's values.
    /// </summary>
    private void CopyData<T>(T target, T source) where T : IRecognitionData
    {
        target.RecognitionDate = _dateTimeService.GetUtcDateTime();
        target.Brand = source.Brand;
        target.MacVendor = source.MacVendor;
        target.Model = source.Model;
        target.Rank = source.Rank;
        target.RecogType = source.RecogType;
        target.TypeGroupName = source.TypeGroupName;
        target.Type = source.Type;
        target.TypeName = source.TypeName;
        target.OsBuild = source.OsBuild;
        target.OsName = source.OsName;
        target.OsVersion = source.OsVersion;
        target.Serial = source.Serial;

        target.TypeId = source.TypeId;
        target.BrandId = source.BrandId;
        target.ModelId = source.ModelId;
        target.OsId = source.OsId;

        target.HwCpe = source.HwCpe;
        target.FwCpe = source.FwCpe;
        target.OsCpe = source.OsCpe;
    }

    /// <inheritdoc />
    public void GetAndSaveRiskInsightResults(IList<Asset> assetsToCheck, RecognitionConfiguration config, DateTime startUtc, IDbContext context)
    {
        // A null or empty list only logs and returns.
        if (assetsToCheck.IsNullOrEmpty())
        {
            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Cancelling risk insight retrieval. No assets found to check.");
            return;
        }

        Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Risk insight retrieval starting for {assetsToCheck.Count} assets.");

        // Any exception in this block is logged and swallowed, so the completion line below is
        // written even after a failure and the caller sees no error.
        try
        {
            var allAssetMacAddresses = _assetMacAddressRepository.GetAllMacAddressesByAssetIds(assetsToCheck.Select(x => x.Id), context).ToList();
            var riskInsightsToSend = new List<Tuple<List<int>, Task<DetectedRiskInsightResult>>>();

            var cpeInformations = new List<AssetCpeInformation>();

            //OS information
            var assetOsInformations = GetAssetOsInformations(assetsToCheck, context);

            // Device recognitions are found through every MAC of the checked assets, not only the
            // primary one.
            var deviceRecognitions = _deviceRecognitionRepository.FindByMacAddresses(allAssetMacAddresses.Select(x => x.Mac).ToList(), context);

            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Collecting assets cpe information.");
            // Software CPEs are collected first, then hardware, OS and firmware CPEs from device
            // recognitions, all into one list shared by every request.
            GetCpeFromSoftwares(cpeInformations, assetsToCheck, context);

            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Collecting assets hardware cpe info.");
            GetCpeFromHardware(cpeInformations, allAssetMacAddresses, deviceRecognitions);

            // One request is made per distinct (OperatingSystem, IsServer, Build) tuple rather
            // than per asset; 50 assets on two builds give two requests. Assets without OS
            // information share a null key that the loop skips, so their CPEs are never sent.
            var distinctOsInformations = EnumerableExtensions.DistinctBy(
                assetOsInformations.Select(x => x.RiskInsightOSInformation),
                x => (x?.OperatingSystem, x?.WindowsInformation?.IsServer, x?.WindowsInformation?.Build)).ToList();

            foreach (var riskInsightInformation in distinctOsInformations)
            {
                if (riskInsightInformation != null)
                {
                    // Assets are matched to an OS group by the same (OperatingSystem, IsServer,
                    // Build) tuple used to build the distinct groups.
                    var assetIds = assetOsInformations.Where(x => x.RiskInsightOSInformation != null
                        && Equals(x.RiskInsightOSInformation.OperatingSystem, riskInsightInformation.OperatingSystem)
                        && x.RiskInsightOSInformation.WindowsInformation?.IsServer == riskInsightInformation.WindowsInformation?.IsServer
                        && x.RiskInsightOSInformation.WindowsInformation?.Build == riskInsightInformation.WindowsInformation?.Build).Select(x => x.AssetID).ToList();

                    // Only CPEs of assets in this OS group go with its request; null and empty
                    // CPEs are dropped.
                    var cpesForAsset = cpeInformations.Where(x => assetIds.Contains(x.AssetId)).Select(x => x.CPE).Where(x => !string.IsNullOrEmpty(x)).ToList();
                    // The request tasks are collected here without being awaited and are awaited
                    // later, in order, in SendAndSaveRiskInsightRequests.
                    riskInsightsToSend.Add(new Tuple<List<int>, Task<DetectedRiskInsightResult>>(assetIds, _recognitionApiCommunicator.SendRiskInsightRequest(config, riskInsightInformation, cpesForAsset)));
                }
            }

            // Keys are CVE values as stored, which this code writes in encrypted form, so lookups
            // must encrypt first.
            var dictionary = this._riskInsightRepository.GetDbSet(context).ToDictionary(x => x.CVE, x => x.RiskInsightId);

            SendAndSaveRiskInsightRequests(riskInsightsToSend, cpeInformations, assetOsInformations, startUtc, dictionary, context);

            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Recognition risk insight database update started.");
            // Summary counts are refreshed after all requests, even when some of them failed.
            UpdateRecognitionRiskInsight(startUtc, context);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Error, ex, null);
        }

        Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Risk insight retrieval completed.");
    }

    /// <summary>
    /// Each request is awaited and processed in turn; a failure is logged and the loop moves on, so
    /// one bad response does not stop the rest.
    /// </summary>
    private void SendAndSaveRiskInsightRequests(List<Tuple<List<int>, Task<DetectedRiskInsightResult>>> riskInsightsToSend, List<AssetCpeInformation> cpeInformations, List<AssetOperatingSystemInfo> allAssetOsInformations, DateTime startUtc, Dictionary<string, int> dictionary, IDbContext context)
    {
        Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Sending {riskInsightsToSend.Count} risk insight requests.");
        if (!riskInsightsToSend.Any())
        {
            return;
        }

        int counter = 1;
        foreach (var riskInsightResult in riskInsightsToSend)
        {
            try
            {
                Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Sending request {counter++}/{riskInsightsToSend.Count}");

                // Blocks until the request task ends; a faulted task throws AggregateException
                // here, which the catch below logs.
                Task.WaitAll(riskInsightResult.Item2);

                // dictionary is passed by ref because the mapper reloads it after inserting new
                // CVEs, so the next response sees their ids and does not insert them again.
                var riskInsightDevices = RiskInsightResultMapper(riskInsightResult.Item2.Result, cpeInformations, allAssetOsInformations, ref dictionary, startUtc, context);
                RiskInsightDevicesCrud(riskInsightResult.Item1, context, riskInsightDevices);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Error, ex, null);
            }
        }
    }

    /// <summary>
    /// Makes the stored links for the given assets match the new list by RiskInsightId: links no
    /// longer reported are deleted, new ones inserted and unchanged ones left alone. An asset in
    /// assetIds with no new links loses all of its links, and new links for assets outside assetIds
    /// are ignored.
    /// </summary>
    public void RiskInsightDevicesCrud(List<int> assetIds, IDbContext context, List<RiskInsightDevice> newRiskInsightDevices)
    {
        var currentRiskInsightDevice = _riskInsightDeviceRepository.FindByAsNoTracking(x => assetIds.Contains(x.AssetId), context).ToList();

        var devicesToCreate = new List<RiskInsightDevice>();
        var devicesToDelete = new List<RiskInsightDevice>();

        foreach (var assetId in assetIds)
        {
            var currentDevicesForAsset = currentRiskInsightDevice.Where(x => x.AssetId == assetId);
            var newDevicesForAsset = newRiskInsightDevices.Where(x => x.AssetId == assetId);

            // Example: an asset linked to risk insights 5 and 7 whose new list holds 7 and 9 gets
            // 5 deleted and 9 inserted.
            var devicesToRemove = currentDevicesForAsset.Where(current => !newDevicesForAsset.Any(newRiskInsightDevice => newRiskInsightDevice.RiskInsightId == current.RiskInsightId));
            var devicesToAdd = newDevicesForAsset.Where(newRiskInsightDevice => !currentDevicesForAsset.Any(current => current.RiskInsightId == newRiskInsightDevice.RiskInsightId));

            devicesToCreate.AddRange(devicesToAdd);
            devicesToDelete.AddRange(devicesToRemove);
        }

        if (devicesToDelete.Any())
        {
            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Deleting {devicesToDelete.Count} risk insight devices for {assetIds.Count} number of assets.");

            _riskInsightDeviceRepository.BulkDeleteAndSave(devicesToDelete, context, false);
        }
        if (devicesToCreate.Any())
        {
            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Inserting {devicesToCreate.Count} risk insight devices for {assetIds.Count} number of assets.");

            _riskInsightDeviceRepository.BulkInsertAndSave(devicesToCreate, context, false);
        }
    }

    /// <summary>
    /// Counts stored risk insights per CPE type and keeps them in one summary row, inserting it
    /// when none exists and updating it otherwise.
    /// </summary>
    private void UpdateRecognitionRiskInsight(DateTime startUtc, IDbContext context)
    {
        int firmware = _riskInsightRepository.GetCountByType(CpeType.Firmware, context);
        int hardware = _riskInsightRepository.GetCountByType(CpeType.Hardware, context);
        int operatingSystem = _riskInsightRepository.GetCountByType(CpeType.OperatingSystem, context);
        int software = _riskInsightRepository.GetCountByType(CpeType.Software, context);
        // The table keeps the four counts as text.
        var riskInsightDataInformation = new RiskInsightDataInformation()
        {
            FirmwareRiskInsights = firmware.ToString(),
            HardwareRiskInsights = hardware.ToString(),
            OperatingSystemRiskInsights = operatingSystem.ToString(),
            SoftwareRiskInsights = software.ToString(),
            LastSyncedUtc = startUtc
        };
        // The total stays numeric. Example: 3 firmware, 5 hardware, 10 OS and 2 software give 20.
        riskInsightDataInformation.TotalRiskInsights = firmware + hardware + operatingSystem + software;

        // Only the first row is read, so the table is treated as holding a single summary.
        var dataInDatabase = _riskInsightDataInformationRepository.FirstOrDefault(context);

        if (dataInDatabase is null)
        {
            _riskInsightDataInformationRepository.AddAndSave(riskInsightDataInformation, context);
            return;
        }

        dataInDatabase.FirmwareRiskInsights = riskInsightDataInformation.FirmwareRiskInsights;
        dataInDatabase.HardwareRiskInsights = riskInsightDataInformation.HardwareRiskInsights;
        dataInDatabase.OperatingSystemRiskInsights = riskInsightDataInformation.OperatingSystemRiskInsights;
        dataInDatabase.SoftwareRiskInsights = riskInsightDataInformation.SoftwareRiskInsights;
        dataInDatabase.TotalRiskInsights = riskInsightDataInformation.TotalRiskInsights;
        dataInDatabase.LastSyncedUtc = riskInsightDataInformation.LastSyncedUtc;
        _riskInsightDataInformationRepository.UpdateAndSave(dataInDatabase, context);
    }

    /// <summary>
    /// Builds one entry per asset; only Windows assets with both OScode and BuildNumber get OS
    /// information, and all others get null, which keeps them out of the requests.
    /// </summary>
    private List<AssetOperatingSystemInfo> GetAssetOsInformations(IList<Asset> assetsToCheck, IDbContext context)
    {
        var assetOsInformations = new List<AssetOperatingSystemInfo>();

        // Domain roles are fetched in one query for Windows assets, excluding manager groups,
        // management pack devices and SNMP printers.
        var assetsNeedingDomainInfo = assetsToCheck
            .Where(asset => asset.IsWindows
               && !asset.Assettype.IsAnyOf(AssetTypeList.ManagerGroup, AssetTypeList.ManagementPackDevice, AssetTypeList.SnmpPrinter));

        var domainRoleInfo = _computersystemRepository.GetDomainRoleByAssetIds(assetsNeedingDomainInfo.Select(x => x.Id), context);

        foreach (var asset in assetsToCheck)
        {
            RiskInsightOSInformation riskInsightOsInformation = null;

            var isWindows = asset.Assettype == AssetTypeList.Windows;
            // Requires Assettype Windows plus non-null BuildNumber and OScode; hotfix ids are
            // loaded per asset.
            if (isWindows && asset.BuildNumber != null && asset.OScode != null)
            {
                List<string> hotfixCodes = _quickFixEngineeringManager
                                                 .GetHotFixIdsByAssetId(asset.Id, context)
                                                 .ToList();

                // Build joins OScode and BuildNumber with BuildSeparator. IsServer holds when the
                // asset's domain role is 2 or more, or when OScode contains an S in either case; a
                // role of 1 with no S in OScode gives false.
                riskInsightOsInformation = new RiskInsightOSInformation(
                    new RiskInsightWindowsInformation()
                    {
                        Build = asset.OScode + RiskInsightWindowsInformation.BuildSeparator + asset.BuildNumber,
                        IsServer = (domainRoleInfo.TryGetValue(asset.Id, out int? domainRole) && domainRole.HasValue && domainRole >= 2) || asset.OScode.Contains('S', StringComparison.InvariantCultureIgnoreCase),
                        Hotfixes = hotfixCodes
                    });
            }

            assetOsInformations.Add(new AssetOperatingSystemInfo()
            {
                AssetID = asset.Id,
                RiskInsightOSInformation = riskInsightOsInformation
            });
        }

        return assetOsInformations;
    }

    /// <summary>
    /// Turns one API response into asset links: vulnerabilities not yet stored are inserted as
    /// RiskInsight rows, the CVE map is reloaded, then links are built for every vulnerability
    /// whose CVE is in the map. A response missing any level of the vulnerability path yields no
    /// links.
    /// </summary>
    private List<RiskInsightDevice> RiskInsightResultMapper(DetectedRiskInsightResult request, List<AssetCpeInformation> cpeInformations, List<AssetOperatingSystemInfo> allAssetOsInformations, ref Dictionary<string, int> riskInsightDictionary, DateTime startUtc, IDbContext context)
    {
        var vulnerabilities = request?.DetectedRiskInsightMatch?.DetectedRiskInsightMatchAsset?.Vulnerabilities;

        if (vulnerabilities is null)
        {
            return new List<RiskInsightDevice>();
        }

        var newRiskInsightDictionary = new List<RiskInsight>();
        var osInformation = request.OsInformation;
        // Collects assets whose Windows build equals the response's build; a response without OS
        // information matches every asset whose build is also null.
        var allAssetIdsWithOsInformation = allAssetOsInformations.Where(x => x.RiskInsightOSInformation?.WindowsInformation?.Build == osInformation?.WindowsInformation?.Build).Select(x => x.AssetID).ToList();
        foreach (var vulnerability in vulnerabilities)
        {
            var cveId = vulnerability.Key;
            var vulnerabilityResult = vulnerability.Value;
            // A vulnerability maps to every collected CPE entry that some CausedByCpes entry
            // contains; when the first CausedByCpes entry is null, it maps to none.
            var cpes = vulnerabilityResult.CausedByCpes.FirstOrDefault() == null ? new List<AssetCpeInformation>() : cpeInformations.Where(x => vulnerabilityResult.CausedByCpes.Any(cpeList => cpeList.Contains(x.CPE))).ToList();
            if (cpes.Count == 0)
            {
                continue;
            }
            // Skips CVEs already stored, comparing in encrypted form.
            if (riskInsightDictionary.TryGetValue(riskInsightEncrypter.Encrypt(cveId), out int _))
            {
                continue;
            }

            if (newRiskInsightDictionary.Select(x => x.CVE).Contains(cveId))
            {
                continue;
            }

            // Severity gates only the creation of new rows; a CVE already stored is linked
            // regardless of its severity.
            if (!riskInsightSeverities.Contains(vulnerability.Value.Severity))
            {
                continue;
            }

            Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Found risk insight {cveId} for CPE {cpes.First().CPEType}");
            // The row's CPEType comes from the first matching CPE entry, even when entries of
            // several types matched.
            newRiskInsightDictionary.Add(new RiskInsight()
            {
                AttackComplexity = vulnerabilityResult.AttackComplexity,
                AttackVector = vulnerabilityResult.AttackVector,
                Severity = (int)vulnerabilityResult.Severity,
                CVE = cveId,
                CPEType = (int)cpes.First().CPEType
            });
        }

        Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Saving {newRiskInsightDictionary.Count} risk insights.");
        // CVEs are encrypted as the rows are inserted, so newRiskInsightDictionary holds plain ids
        // until then.
        _riskInsightRepository.BulkInsertAndSave(newRiskInsightDictionary.Select(MapRecognitionOnRiskInsightWhenNecessary), context);
        // Reloading the whole table gives the ids of the rows just inserted and updates the
        // caller's map through ref.
        riskInsightDictionary = _riskInsightRepository.GetDbSet(context).ToDictionary(x => x.CVE, x => x.RiskInsightId);

        var riskInsightDevices = CreateRiskInsightDevices(vulnerabilities, cpeInformations, allAssetIdsWithOsInformation, riskInsightDictionary, startUtc);
        return riskInsightDevices;
    }

    /// <summary>
    /// Changes and returns the same row; it serves as the projection at insert time.
    /// </summary>
    private RiskInsight MapRecognitionOnRiskInsightWhenNecessary(RiskInsight riskInsight)
    {
        riskInsight.CVE = riskInsightEncrypter.Encrypt(riskInsight.CVE);

        return riskInsight;
    }

    /// <summary>
    /// Builds links in two steps: per vulnerability, the risk insight id is added under every asset
    /// that owns a matching CPE, then the per-asset lists are flattened into RiskInsightDevice
    /// rows.
    /// </summary>
    private List<RiskInsightDevice> CreateRiskInsightDevices(Dictionary<string, DetectedRiskInsightMatchVulnerability> vulnerabilities, List<AssetCpeInformation> cpeInformations, List<int> allAssetIdsWithOsInformation, Dictionary<string, int> riskInsightDictionary, DateTime startUtc)
    {
        var riskInsightDevices = new List<RiskInsightDevice>();
        var assetIdsGroupedByRiskInsightId = new Dictionary<int, List<int>>();

        foreach (var vulnerability in vulnerabilities)
        {
            var cveId = vulnerability.Key;
            var vulnerabilityResult = vulnerability.Value;
            var cpesForVulnerabilities = vulnerabilityResult.CausedByCpes.FirstOrDefault() == null ? new List<AssetCpeInformation>() : cpeInformations.Where(x => vulnerabilityResult.CausedByCpes.Any(cpeList => cpeList.Contains(x.CPE))).ToList();

            AddRiskInsightDevice(cveId, assetIdsGroupedByRiskInsightId, cpesForVulnerabilities, riskInsightDictionary);
        }

        foreach (var assetIdGrouping in assetIdsGroupedByRiskInsightId)
        {
            riskInsightDevices.AddRange(assetIdGrouping.Value.Select(x => new RiskInsightDevice { AssetId = assetIdGrouping.Key, RiskInsightId = x }));
        }

        return riskInsightDevices;
    }

    /// <summary>
    /// No link is made when no CPE matched or the CVE has no stored row, which is the case for a
    /// new CVE whose severity was filtered out.
    /// </summary>
    private void AddRiskInsightDevice(string cveId, Dictionary<int, List<int>> assetIdsGroupedByRiskInsightId, List<AssetCpeInformation> cpes, Dictionary<string, int> riskInsightDictionary)
    {
        if (cpes.Count == 0 || !riskInsightDictionary.TryGetValue(riskInsightEncrypter.Encrypt(cveId), out int riskInsightId))
        {
            return;
        }

        Logger.LogSection(LogSection.RecognitionRiskInsight, LogLevel.Debug, $"Grouping {cpes.Count} assetIds for risk insight {cveId} for CPE {cpes.First().CPEType}");
        // Each asset holds each risk insight id once. Example: two matching CPEs on asset 4 for
        // the same CVE add its id to asset 4's list a single time.
        foreach (var assetId in cpes.Select(x => x.AssetId))
        {
            if (!assetIdsGroupedByRiskInsightId.ContainsKey(assetId))
            {
                assetIdsGroupedByRiskInsightId.Add(assetId, new List<int>());
            }

            if (!assetIdsGroupedByRiskInsightId[assetId].Contains(riskInsightId))
            {
                assetIdsGroupedByRiskInsightId[assetId].Add(riskInsightId);
            }
        }
    }

    private void GetCpeFromHardware(List<AssetCpeInformation> cpeInformations, List<AssetMacAddress> allAssetMacAddresses, IList<DeviceRecognition> deviceRecognitions)
    {
        foreach (var deviceRecognition in deviceRecognitions)
        {
            // The asset is the first whose MAC matches the recognition's MAC, ignoring case; with
            // no match, FirstOrDefault on int yields 0, and entries for asset 0 belong to no OS
            // group.
            int assetId = allAssetMacAddresses.Where(x => string.Equals(x.Mac, deviceRecognition.MacAddress, StringComparison.OrdinalIgnoreCase)).Select(x => x.AssetID).FirstOrDefault();

            // Each recognition adds up to three entries, one per non-null hardware, OS and
            // firmware CPE; empty strings are kept here and dropped when the requests are built.
            if (deviceRecognition.HwCpe != null)
            {
                cpeInformations.Add(
                    new AssetCpeInformation()
                    {
                        AssetId = assetId,
                        CPE = deviceRecognition.HwCpe,
                        CPEType = CpeType.Hardware
                    });
            }

            if (deviceRecognition.OsCpe != null)
            {
                cpeInformations.Add(
                    new AssetCpeInformation()
                    {
                        AssetId = assetId,
                        CPE = deviceRecognition.OsCpe,
                        CPEType = CpeType.OperatingSystem
                    });
            }

            if (deviceRecognition.FwCpe != null)
            {
                cpeInformations.Add(
                    new AssetCpeInformation()
                    {
                        AssetId = assetId,
                        CPE = deviceRecognition.FwCpe,
                        CPEType = CpeType.Firmware
                    });
            }
        }
    }

    /// <summary>
    /// Only software linked to a catalog entry with a CPE contributes, and the CPE is tagged as
    /// Software under the software's AssetId.
    /// </summary>
    private void GetCpeFromSoftwares(List<AssetCpeInformation> cpeInformations, IList<Asset> softwaresToCheck, IDbContext context)
    {
        foreach (Software software in _softwareRepository.GetSoftwareAndCatalogInfoByAssetIds(softwaresToCheck.Select(x => x.Id).ToList(), context))
        {
            var cpeMaybeFound = software.CatalogSoftware?.Cpe;
            if (cpeMaybeFound != null)
            {
                cpeInformations.Add(
                    new AssetCpeInformation()
                    {
                        AssetId = software.AssetId,
                        CPE = cpeMaybeFound,
                        CPEType = CpeType.Software
                    });
            }
        }
    }
}
