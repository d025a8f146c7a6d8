/*
 * Takes an encrypted package from an IoMT sensor, decrypts it, deserializes it into a Device and
 * stores it as an IomtDevice row, with its child rows, plus an inventory Asset. HandleIoMTData
 * drives the path: recognition runs first, then UpsertDevice picks the row by a dedup key and
 * syncs its extended information and operation modes. UpsertScannedBy then stamps the sensor and
 * protocols, and UpsertAssets builds an Asset and merges it into a matching one or inserts it. The
 * order matters: the scanned-by rows need the device id, and the asset is built from the stored
 * device's brand, model and OS values. The asset id is then written back onto the device. All
 * steps share one database context, and errors after deserialization are logged, not rethrown.
 */
namespace PrineMex.BL.NetworkDiscovery.IoMT;

using Ralvorix.EF.Toolkit;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.IoMT;
using PrineMex.Domain.IT.Device;
using PrineMex.Domain.OT;
using PrineMex.Domain.Recognition;
using PrineMex.IBL.NetworkDiscovery.IoMT;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IDL;
using PrineMex.IDL.IoMT;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.MacAddresses;
using PrineMex.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

/// <summary>
/// Processes encrypted IoMT device data packages received from sensors.
/// </summary>
public class ScanDataManagerIoMT : IScanDataManagerIoMT
{
    /// <summary>
    /// Supplies this server's name, the cached deduplication settings and the IP-to-location map
    /// used below.
    /// </summary>
    private readonly IScanConfig scanConfig;
    private readonly IAssetRepository assetRepository;
    private readonly IAssetCustomRepository assetCustomRepository;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IDateTimeService dateTimeService;
    private readonly IAssetGroupRepository assetGroupRepository;
    private readonly IIomtDeviceRepository iomtDeviceRepository;
    private readonly IIomtDeviceExtendedInfoRepository iomtExtendedInfoRepository;
    private readonly IIomtOperationModeRepository iomtOperationModeRepository;
    private readonly IIomtScannedByRepository iomtScannedByRepository;
    private readonly IIomtScannedByPassiveProtocolRepository iomtScannedByPassiveProtocolRepository;
    /// <summary>
    /// Turns the incoming DataPackage into a JSON string in HandleIoMTData.
    /// </summary>
    private readonly IEncryptionManagerOT encryptionManager;
    /// <summary>
    /// Recognizes the device and upserts catalog data; its result feeds the device fields and
    /// operation modes.
    /// </summary>
    private readonly IIomtRecognitionHandler recognitionHandler;

    /// <summary>
    /// Extended-information key prefixes; keys starting with one of these are
    /// kept, without the prefix, for recognition and the dedup key.
    /// </summary>
    private static readonly string[] ScanNamePrefixes =
    [
        "extra_pn_",
        "extra_st-",
        "extra_pn_IO_Device_Type"
    ];

    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException at construction.
    /// </summary>
    public ScanDataManagerIoMT(
        IScanConfig scanConfig,
        IAssetRepository assetRepository,
        IAssetCustomRepository assetCustomRepository,
        IDbContextFactory dbContextFactory,
        IDateTimeService dateTimeService,
        IAssetGroupRepository assetGroupRepository,
        IIomtDeviceRepository iomtDeviceRepository,
        IIomtDeviceExtendedInfoRepository iomtExtendedInfoRepository,
        IIomtOperationModeRepository iomtOperationModeRepository,
        IIomtScannedByRepository iomtScannedByRepository,
        IIomtScannedByPassiveProtocolRepository iomtScannedByPassiveProtocolRepository,
        IEncryptionManagerOT encryptionManager,
        IIomtRecognitionHandler recognitionHandler)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        this.assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
        this.assetCustomRepository = assetCustomRepository ?? throw new ArgumentNullException(nameof(assetCustomRepository));
        this.dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
        this.iomtDeviceRepository = iomtDeviceRepository ?? throw new ArgumentNullException(nameof(iomtDeviceRepository));
        this.iomtExtendedInfoRepository = iomtExtendedInfoRepository ?? throw new ArgumentNullException(nameof(iomtExtendedInfoRepository));
        this.iomtOperationModeRepository = iomtOperationModeRepository ?? throw new ArgumentNullException(nameof(iomtOperationModeRepository));
        this.iomtScannedByRepository = iomtScannedByRepository ?? throw new ArgumentNullException(nameof(iomtScannedByRepository));
        this.iomtScannedByPassiveProtocolRepository = iomtScannedByPassiveProtocolRepository ?? throw new ArgumentNullException(nameof(iomtScannedByPassiveProtocolRepository));
        this.encryptionManager = encryptionManager ?? throw new ArgumentNullException(nameof(encryptionManager));
        this.recognitionHandler = recognitionHandler ?? throw new ArgumentNullException(nameof(recognitionHandler));
    }

    /// <summary>
    /// Entry point for one sensor package; returns without writing anything when the decrypted text
    /// is blank or deserializes to null.
    /// </summary>
    public async Task HandleIoMTData(DataPackage dataPackage)
    {
        LogEF("HandleIoMTData called.", null, LogLevel.Debug);

        // Exceptions from decryption, like those from deserialization below, are outside the try
        // block and reach the caller.
        string jsonData = this.encryptionManager.DecryptDataPackage(dataPackage);
        // Null, empty and whitespace-only results all stop processing here, with only a warning
        // logged.
        if (string.IsNullOrWhiteSpace(jsonData))
        {
            LogEF("HandleIoMTData: decrypted package was empty.", null, LogLevel.Warn);
            return;
        }

        // Uses default System.Text.Json options, so property names match case-sensitively;
        // malformed JSON throws JsonException, and the literal text null yields null.
        Device? device = JsonSerializer.Deserialize<Device>(jsonData);
        if (device == null)
        {
            LogEF("HandleIoMTData: failed to deserialize IoMT device from decrypted package.", null, LogLevel.Error);
            return;
        }

        LogEF(
            $"HandleIoMTData: deserialized device. DeviceName={device.DeviceName}, IpAddress={device.IpAddress}, " +
            $"Mac={device.Mac}, SensorName={device.SensorName}, Protocols={device.Protocols?.Count ?? 0}, " +
            $"FingerprintBytes={device.DeviceFingerprint?.FingerprintBytes?.Length ?? 0}",
            null, LogLevel.Debug);

        using ContextManager cm = new ContextManager(
            contextFactory: this.dbContextFactory);
        {
            // This single context is passed to every repository call below, so all writes for the
            // package go through it.
            IDbContext dbContext = cm.Context;
            try
            {
                // Runs before the device upsert because its result supplies brand, model, ids and
                // operation modes; a null result is allowed and handled downstream.
                IRecognitionData? recResult = await recognitionHandler
                    .RecognizeAndUpsertCatalogAsync(device, dbContext);

                // DateTimeOffset.MinValue is also the default value, so a payload without
                // LastUpdated is stamped with the current database time instead.
                DateTime seenAt = device.LastUpdated == DateTimeOffset.MinValue
                    ? dateTimeService.GetDatabaseDateTime()
                    : dateTimeService.UtcToDatabaseDateTime(device.LastUpdated.UtcDateTime);

                // Needed before UpsertScannedBy, which keys rows by the device id, and before
                // UpsertAssets, which copies the stored brand, model, serial and OS values.
                IomtDevice? upsertedDevice = UpsertDevice(device, recResult, dbContext);
                if (upsertedDevice != null)
                {
                    UpsertScannedBy(upsertedDevice.Id, device, seenAt, dbContext);
                }
                // UpsertAssets catches its own errors and returns 0 then, so a failed asset step
                // leaves the device row saved but unlinked.
                int iomtAssetId = UpsertAssets(device, upsertedDevice, seenAt, dbContext);
                // The asset id is only known after UpsertAssets, so the device is saved a second
                // time to store the link.
                if (upsertedDevice != null && iomtAssetId > 0)
                {
                    upsertedDevice.AssetId = iomtAssetId;
                    iomtDeviceRepository.UpdateAndSave(upsertedDevice, dbContext);
                }
                LogEF(
                    $"Processed IoMT device '{device.DeviceName}'. adId: {upsertedDevice?.Id} :: assetId: {iomtAssetId}.",
                    null, LogLevel.Debug);
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller sees normal completion.
                LogEF($"Error processing IoMT device: {ex.Message}", ex, LogLevel.Error);
            }
        }
    }

    /// <summary>
    /// Upserts IomtDevice row from Device's recognition data.
    /// </summary>
    private IomtDevice? UpsertDevice(Device device, IRecognitionData? recResult, IDbContext dbContext)
    {
        // Without an IP address, fall back to a synthetic identity for the device.
        bool hasIp = !string.IsNullOrWhiteSpace(device.IpAddress);
        // Only computed without an IP; it is used for the fallback key and name below.
        string? synthDeviceId = hasIp ? null : ResolveDeviceIdentity(device);

        // The raw map is what gets stored as extended-information rows; the normalized copy is
        // only used for the dedup key and field fallbacks.
        Dictionary<string, string> extraInformation =
            device.ExtendedInformation ?? new Dictionary<string, string>();
        Dictionary<string, string> normalizedExtraInformation =
            NormalizeExtendedInfo(extraInformation);

        string? deviceUnique = ComputeDedupKey(device, normalizedExtraInformation);
        if (deviceUnique == null)
        {
            deviceUnique = $"{device.SensorName}-{(hasIp ? device.IpAddress : synthDeviceId)}";
        }
        // The lookup uses the truncated key, so two keys that share their first 150 characters
        // resolve to the same row.
        deviceUnique = Truncate(deviceUnique, 150);
        // This mutates the incoming Device, so BuildAsset later sees the filled-in name too.
        if (string.IsNullOrWhiteSpace(device.DeviceName))
        {
            device.DeviceName = hasIp ? device.IpAddress : synthDeviceId;
        }

        // A hit means update in place; a miss creates a new row with this key.
        IomtDevice? existing = iomtDeviceRepository.GetByDeviceUnique(deviceUnique: deviceUnique, dbContext: dbContext);
        if (existing != null)
        {
            LogEF($"Updating an existing IoMT device: {existing.Id}. {deviceUnique}", null, LogLevel.Debug);

            // Fields are overwritten on every package; the extended info is then diffed using the
            // raw, not the normalized, map.
            ApplyDeviceFields(entity: existing, device: device, recResult: recResult, extraInformation: normalizedExtraInformation);
            iomtDeviceRepository.UpdateAndSave(entity: existing, dbContext: dbContext);
            // Sync extended information by diffing against the stored rows.
            SyncExtendedInfo(
                deviceId: existing.Id,
                desired: extraInformation,
                dbContext: dbContext);

            SyncOperationModes(
                deviceId: existing.Id,
                recResult: recResult,
                dbContext: dbContext);
            return existing;
        }

        LogEF($"Saving a new IoMT device: {deviceUnique}", null, LogLevel.Debug);

        IomtDevice newDevice = new IomtDevice
        {
            DeviceUnique = deviceUnique
        };
        ApplyDeviceFields(entity: newDevice, device: device, recResult: recResult, extraInformation: normalizedExtraInformation);
        // The save must happen first because the extended-info and operation-mode rows need the
        // new id.
        IomtDevice added = iomtDeviceRepository.AddAndSave(entity: newDevice, dbContext: dbContext);

        // A new device has no stored rows to diff against, so each pair is simply inserted.
        SaveExtendedInfo(deviceId: added.Id, extraInformation: extraInformation, dbContext: dbContext);

        SyncOperationModes(deviceId: added.Id, recResult: recResult, dbContext: dbContext);

        return added;
    }

    private void ApplyDeviceFields(
        IomtDevice entity,
        Device device,
        IRecognitionData? recResult,
        Dictionary<string, string> extraInformation)
    {
        // The cleaned MAC is cut to 20 characters before storing.
        string? normalizedMac = new MacAddressCleaner().Convert(device.Mac);

        // Records which scan server last wrote the row.
        entity.ScanServer = this.scanConfig.ThisServer;
        entity.Ipaddress = device.IpAddress ?? string.Empty;
        entity.DeviceName = device.DeviceName;
        entity.MacAddress = normalizedMac?.Length > 20 ? normalizedMac.Substring(0, 20) : normalizedMac;
        // Refreshed on every package, even when recognition returned nothing.
        entity.RecognitionDate = this.dateTimeService.GetDatabaseDateTime();

        // Prefer the Device's own fields, then the recognition result, then
        // the extended information.
        entity.Brand = Truncate(MyStrings.Coalesce(device.Brand, recResult?.Brand, extraInformation.GetValueOrDefault("vendor")), 64);
        // The fallback keys read the normalized map, so e.g. a raw key "extra_pn_model" is found
        // here as "model", in any letter case.
        entity.Model = Truncate(MyStrings.Coalesce(device.Model, recResult?.Model, extraInformation.GetValueOrDefault("model")), 64);
        entity.Serial = Truncate(MyStrings.Coalesce(device.Serial, recResult?.Serial, extraInformation.GetValueOrDefault("serial_number")), 100);
        entity.OsVersion = Truncate(MyStrings.Coalesce(device.OsVersion, recResult?.OsVersion, extraInformation.GetValueOrDefault("firmware_version")), 64);
        // OS name, build and type fields have no extended-information fallback, only the Device
        // value and then the recognition result.
        entity.OsName = Truncate(MyStrings.Coalesce(device.OsName, recResult?.OsName), 64);
        entity.OsBuild = Truncate(MyStrings.Coalesce(device.OsBuild, recResult?.OsBuild), 64);
        entity.TypeName = Truncate(MyStrings.Coalesce(device.TypeName, recResult?.TypeName), 64);
        entity.TypeGroupName = Truncate(MyStrings.Coalesce(device.TypeGroupName, recResult?.TypeGroupName), 64);
        // Without recognition the fields below are left as they were, so an existing row keeps its
        // previous rank, ids and CPEs.
        if (recResult is null)
            return;

        entity.Rank = recResult.Rank;
        entity.RecogType = Truncate(recResult.RecogType, 64);
        entity.MacVendor = Truncate(recResult.MacVendor, 64);
        // Type is taken from the recognition TypeName only, while TypeName above prefers the
        // Device's own value.
        entity.Type = Truncate(recResult.TypeName, 64);
        entity.TypeId = recResult.TypeId;
        entity.BrandId = recResult.BrandId;
        entity.ModelId = recResult.ModelId;
        entity.OsId = recResult.OsId;
        entity.HwCpe = Truncate(recResult.HwCpe, 200);
        entity.FwCpe = Truncate(recResult.FwCpe, 200);
        entity.OsCpe = Truncate(recResult.OsCpe, 200);
        entity.SpecificType = Truncate(recResult.SpecificType, 64);
        entity.SpecificTypeName = Truncate(recResult.SpecificTypeName, 64);
    }

    /// <summary>
    /// Stores the raw keys, prefixes included, one insert per pair.
    /// </summary>
    private void SaveExtendedInfo(int deviceId, Dictionary<string, string> extraInformation, IDbContext dbContext)
    {
        foreach (KeyValuePair<string, string> kvp in extraInformation)
        {
            iomtExtendedInfoRepository.AddAndSave(
                new IomtDeviceExtendedInformation
                {
                    IomtDeviceId = deviceId,
                    Key = kvp.Key,
                    Value = kvp.Value
                }, dbContext);
        }
    }

    /// <summary>
    /// Diff the desired extended-information map against the persisted
    /// rows for the device: update existing keys whose value changed,
    /// insert keys that did not exist before, and remove keys that
    /// disappeared from the incoming payload.
    /// </summary>
    private void SyncExtendedInfo(int deviceId, Dictionary<string, string> desired, IDbContext dbContext)
    {
        // ToDictionary throws ArgumentException if stored rows share a key; that exception ends in
        // the catch of HandleIoMTData.
        Dictionary<string, IomtDeviceExtendedInformation> existing = iomtExtendedInfoRepository
            .GetByDeviceId(deviceId, dbContext)
            .ToDictionary(e => e.Key, e => e);

        // Example: stored {a:1, b:2} and incoming {a:1, c:3} leaves a untouched, inserts c and
        // removes b.
        foreach (KeyValuePair<string, string> kvp in desired)
        {
            if (existing.TryGetValue(kvp.Key, out IomtDeviceExtendedInformation? row))
            {
                // Unchanged values cause no write.
                if (row.Value != kvp.Value)
                {
                    row.Value = kvp.Value;
                    iomtExtendedInfoRepository.UpdateAndSave(row, dbContext);
                }
                // Dropping matched keys leaves only the keys absent from the payload for the loop
                // below.
                existing.Remove(kvp.Key);
            }
            else
            {
                iomtExtendedInfoRepository.AddAndSave(
                    new IomtDeviceExtendedInformation
                    {
                        IomtDeviceId = deviceId,
                        Key = kvp.Key,
                        Value = kvp.Value
                    }, dbContext);
            }
        }

        // Keys still in the snapshot map were not sent this round — treat as removed.
        foreach (IomtDeviceExtendedInformation stale in existing.Values)
        {
            // Rows are removed one by one by id.
            iomtExtendedInfoRepository.RemoveBy(e => e.Id == stale.Id, dbContext);
        }
    }

    /// <summary>
    /// Replaces the device's operation mode rows with the operation modes of
    /// the recognition result.
    /// </summary>
    private void SyncOperationModes(int deviceId, IRecognitionData? recResult, IDbContext dbContext)
    {
        // Always wipe first so no stale modes remain.
        iomtOperationModeRepository.RemoveByDeviceId(deviceId, dbContext);

        // With no recognition result or no modes, the device ends with zero mode rows even if it
        // had some before.
        if (recResult?.OperationModes == null)
        {
            return;
        }

        // Each mode becomes one row linked to the device id.
        foreach (OperationMode op in recResult.OperationModes)
        {
            iomtOperationModeRepository.AddAndSave(
                new IomtOperationMode
                {
                    IomtDeviceId = deviceId,
                    OperationModeId = op.Id,
                    Value = op.Value,
                    Description = op.Description
                },
                dbContext);
        }
    }

    /// <summary>
    /// Null and empty are returned as they are; otherwise e.g. "abcdef" with max 4 gives "abcd".
    /// </summary>
    private static string? Truncate(string? value, int max)
    {
        if (string.IsNullOrEmpty(value))
        {
            return value;
        }
        return value.Length <= max ? value : value.Substring(0, max);
    }

    /// <summary>
    /// Build a case-insensitive view of the payload's extended info that
    /// holds only the keys starting with one of <see cref="ScanNamePrefixes"/>,
    /// with that prefix removed. The first value seen for a key wins.
    /// </summary>
    private static Dictionary<string, string> NormalizeExtendedInfo(
        Dictionary<string, string> raw)
    {
        // The case-insensitive comparer makes later lookups such as "vendor" or the IoMtFields
        // names ignore letter case.
        Dictionary<string, string> normalized =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (KeyValuePair<string, string> kvp in raw)
        {
            foreach (string prefix in ScanNamePrefixes)
            {
                // The break stops at the first matching prefix, so each raw key yields at most one
                // normalized key.
                if (kvp.Key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    // Example: "extra_st-station" becomes "station" and "extra_pn_vendor" becomes
                    // "vendor".
                    string key = kvp.Key.Substring(prefix.Length);
                    // TryAdd keeps the first value in enumeration order when two raw keys
                    // normalize to the same key.
                    normalized.TryAdd(key, kvp.Value);
                    break;
                }
            }
        }
        return normalized;
    }

    /// <summary>
    /// Compute the identity used when the device has no IP address.
    /// Prefers the device Id, then the normalized MAC, then a new GUID,
    /// which is logged as a warning.
    /// </summary>
    private static string ResolveDeviceIdentity(Device device)
    {
        // An empty Guid counts as no Id.
        if (device.Id != Guid.Empty)
        {
            return device.Id.ToString();
        }
        // Uses the same cleaner as the stored MAC, so the identity matches that stored format.
        string? mac = new MacAddressCleaner().Convert(device.Mac);
        if (!string.IsNullOrWhiteSpace(mac))
        {
            return mac;
        }
        LogEF(
            "Device has neither Id nor MAC; falling back to a synthetic identity that the recognition service cannot correlate. " +
            "Expect Rank=-1 rows until the agent ships Id or Mac.", null, LogLevel.Warn);
        // A new GUID each call means the fallback key differs on every package for such a device,
        // so each package creates a new device row unless the dedup key is set.
        return Guid.NewGuid().ToString();
    }

    /// <summary>
    /// Build the dedup key for the device from the fields enabled in the
    /// deduplication settings for the device's first protocol. Returns null
    /// when the settings are not loaded, the device has no protocol, or no
    /// field was appended.
    /// </summary>
    private string? ComputeDedupKey(Device device, Dictionary<string, string> extraInformation)
    {
        // A missing cache or a missing config both disable the per-protocol key.
        IomtDeduplicationCachedRow? cached = this.scanConfig.TsysIomtDeduplicationCache?.Config;
        if (cached == null) return null;

        List<DeviceProtocol>? protocols = device.Protocols;
        DeviceProtocol? firstProtocol = protocols?.FirstOrDefault();
        // Only the first protocol chooses which fields make up the key; later protocols are
        // ignored here.
        if (firstProtocol == null) return null;

        StringBuilder sb = new StringBuilder();

        // Each flag in the cached settings adds one part, in the fixed order shown under each
        // case.
        switch (firstProtocol.ProtocolId)
        {
            case (int)PrineMex.Domain.Enums.MedicalProtocol.Hl7:
                if (cached.Hl7SendingApplication)
                    AppendPart(sb, extraInformation, IoMtFields.Hl7SendingApplication);
                if (cached.Hl7SendingFacility)
                    AppendPart(sb, extraInformation, IoMtFields.Hl7SendingFacility);
                if (cached.Hl7IpAddress)
                    AppendPart(sb, device.IpAddress);
                break;
            case (int)PrineMex.Domain.Enums.MedicalProtocol.Dicom:
                if (cached.DicomApplicationEntity)
                    AppendPart(sb, extraInformation, IoMtFields.DicomApplicationEntity);
                if (cached.DicomStationName)
                    AppendPart(sb, extraInformation, IoMtFields.DicomStationName);
                if (cached.DicomSerialNumber)
                    AppendPart(sb, device.Serial);
                if (cached.DicomIpAddress)
                    AppendPart(sb, device.IpAddress);
                break;
            case (int)PrineMex.Domain.Enums.MedicalProtocol.Poct1:
                if (cached.Poct1DeviceId)
                    AppendPart(sb, extraInformation, IoMtFields.Poct1DeviceId);
                if (cached.Poct1IpAddress)
                    AppendPart(sb, device.IpAddress);
                break;
            default:
                // Protocol ids without a case leave the builder empty, so the sensor-plus-IP
                // fallback key is used.
                LogEF(
                    $"ComputeDedupKey: unhandled ProtocolId={(MedicalProtocol)firstProtocol.ProtocolId}({firstProtocol.ProtocolId}) on device '{device.DeviceName}' — python sensor protocol id and C# MedicalProtocol enum are out of sync. Skipping per-protocol fields for this device's dedup_key.",
                    null, LogLevel.Warn);
                break;
        }

        // An empty builder means no enabled field had text, so the caller builds the fallback key.
        return sb.Length > 0 ? sb.ToString() : null;
    }

    /// <summary>
    /// Read the named field from the extended information and append it to
    /// <paramref name="sb"/>; a missing field is appended as empty.
    /// </summary>
    private static void AppendPart(StringBuilder sb, Dictionary<string, string>? extended, string fieldName)
    {
        // A null map and a missing key both become null, which is appended as empty text.
        string? value;
        if (extended == null || !extended.TryGetValue(fieldName, out value))
        {
            value = null;
        }
        AppendPart(sb, value);
    }

    /// <summary>
    /// Appends the value to the dedup key, separated from earlier parts by a
    /// hyphen; null is appended as empty.
    /// </summary>
    private static void AppendPart(StringBuilder sb, string? value)
    {
        if (sb.Length > 0) sb.Append('-');
        sb.Append(value ?? string.Empty);
    }

    /// <summary>
    /// Upserts the <see cref="IomtScannedBy"/> row for this device and sensor,
    /// then records each protocol the sensor identified on the device.
    /// </summary>
    private void UpsertScannedBy(int deviceId, Device device, DateTime seenAt, IDbContext dbContext)
    {
        // Rows are keyed by device and sensor id, so each sensor that reports the device has its
        // own row.
        IomtScannedBy? existing = iomtScannedByRepository.GetByDeviceIdAndSensor(deviceId, device.SensorId, dbContext);
        if (existing != null)
        {
            // An existing row only has its scan time refreshed; the stored sensor name is kept.
            existing.LastScan = seenAt;
            iomtScannedByRepository.UpdateAndSave(existing, dbContext);
        }
        else
        {
            iomtScannedByRepository.AddAndSave(
                new IomtScannedBy
                {
                    IomtDeviceId = deviceId,
                    SensorName = Truncate(device.SensorName, 50),
                    SensorId = device.SensorId,
                    LastScan = seenAt
                }, dbContext);
        }

        // With no protocol list there are no protocol rows to stamp.
        if (device.Protocols == null)
        {
            return;
        }

        // Stamp one row per protocol the sensor identified on this device.
        foreach (DeviceProtocol protocol in device.Protocols)
        {
            // The same protocol listed twice is stored once, since UpsertPassiveProtocol checks
            // for it first.
            UpsertPassiveProtocol(deviceId, protocol.ProtocolId, dbContext);
        }
    }

    /// <summary>
    /// Stamps a <see cref="IomtScannedByPassiveProtocol"/> row recording which
    /// passive protocol the sensor identified on a device.
    /// </summary>
    private void UpsertPassiveProtocol(int deviceId, int protocolId, IDbContext dbContext)
    {
        // The check uses device and protocol only, not the sensor, so any sensor's report of a
        // protocol covers all.
        bool exists = iomtScannedByPassiveProtocolRepository
            .FindByAsEnumerable(r => r.IomtDeviceId == deviceId && r.PassiveProtocolType == protocolId, dbContext)
            .Any();
        // Existing rows are left as they are; rows are never removed here.
        if (exists)
        {
            return;
        }
        iomtScannedByPassiveProtocolRepository.AddAndSave(
            new IomtScannedByPassiveProtocol
            {
                IomtDeviceId = deviceId,
                PassiveProtocolType = protocolId
            }, dbContext);
    }

    /// <summary>
    /// Map a scanned IoMT <see cref="Device"/> into an <see cref="Asset"/> and
    /// merge it into a matching existing asset, or insert it and add it to the
    /// default group. Returns the asset's id, or <c>0</c> when anything fails.
    /// </summary>
    private int UpsertAssets(Device device, IomtDevice? upserted, DateTime seenAt, IDbContext dbContext)
    {
        // Every failure here is logged and turned into 0, which HandleIoMTData reads as no asset
        // to link.
        try
        {
            Asset asset = BuildAsset(device, upserted, seenAt);
            // AssetUnique is tried before the MAC fallback.
            Asset? existing = LoadExistingAsset(asset, dbContext);

            if (existing != null)
            {
                LogEF($"Updating existing asset for IoMT device. Asset ID: {existing.Id}", null, LogLevel.Debug);

                // Merging keeps the existing row's id, so the device stays linked to the same
                // asset.
                MergeAsset(existing, asset);
                PersistAssetGraph(existing, dbContext);
                return existing.Id;
            }

            // The save comes before the group step because that step needs asset.Id; matched
            // existing assets are not regrouped.
            PersistAssetGraph(asset, dbContext);
            AssignAssetToDefaultGroup(asset.Id, dbContext);

            return asset.Id;
        }
        catch (Exception ex)
        {
            LogEF($"Error assigning asset to IoMT device: {ex.Message}", ex, LogLevel.Error);
            return 0;
        }
    }

    /// <summary>
    /// Builds the in-memory <see cref="Asset"/> + first <see cref="AssetCustom"/>
    /// row from the IoMT device's reported identity and its recognized fields.
    /// Empty strings are used in place of nulls.
    /// </summary>
    private Asset BuildAsset(Device device, IomtDevice? upserted, DateTime seenAt)
    {
        // Same MAC cleaning as ApplyDeviceFields, so the asset and device rows carry the same MAC
        // text.
        string normalizedMac = new MacAddressCleaner().Convert(device.Mac);

        // Values come from the stored IomtDevice, already coalesced and truncated, not from the
        // raw Device; a null device gives empty strings.
        string manufacturer = upserted?.Brand ?? string.Empty;
        string model = upserted?.Model ?? string.Empty;
        string serial = upserted?.Serial ?? string.Empty;

        // The unique key is built from type, name, IP, MAC, manufacturer and serial; model does
        // not take part.
        Asset.CreateAssetUniqueModel createModelData = new()
        {
            AssetType = AssetTypes.IoMtDevice,
            AssetName = device.DeviceName ?? Guid.NewGuid().ToString(),
            Ip = device.IpAddress,
            Mac = normalizedMac,
            Manufacturer = manufacturer,
            SerialNumber = serial,
        };

        // First-seen and last-seen both use the package time; LastChanged uses the current
        // database time.
        Asset asset = new()
        {
            Assettype = AssetTypes.IoMtDevice,
            AssetUnique = Asset.CreateAssetUnique(createModelData),
            AssetName = createModelData.AssetName,
            Mac = normalizedMac,
            IPAddress = device.IpAddress,
            IPNumeric = IpTools.IPtoIPnumeric(device.IpAddress),
            Firstseen = seenAt,
            LastChanged = this.dateTimeService.GetDatabaseDateTime(),
            Lastseen = seenAt,
            AssetTypeLock = false,
            ManualMAC = false,
            CreatedBy = AssetCreatedBy.IoMt,
            ScannedBy = ScannedBy.IoMt,
            AssetCustom = [
                new AssetCustom
                {
                    State = 1,
                    Manufacturer = manufacturer,
                    Model = model,
                    Serialnumber = serial,
                    SerialNumberScanned = serial
                }
            ]
        };

        // OS fields are the coalesced values stored on the IomtDevice.
        asset.OScode = upserted?.OsName ?? string.Empty;
        asset.BuildNumber = upserted?.OsBuild ?? string.Empty;
        asset.Version = upserted?.OsVersion ?? string.Empty;

        // An unknown or zero location becomes -1.
        int? locationId = this.scanConfig.TsysIPLocations?.GetLocationIdForIp(asset.IPAddress);
        // Example: no lookup result or 0 gives -1, and 7 stays 7.
        asset.LocationID = (!locationId.HasValue || locationId.Value == 0) ? -1 : locationId.Value;

        return asset;
    }

    /// <summary>
    /// Looks up an already-persisted asset that this IoMT device should merge
    /// into, by <see cref="Asset.AssetUnique"/> first then falling back to MAC.
    /// </summary>
    private Asset? LoadExistingAsset(Asset incoming, IDbContext dbContext)
    {
        // Exact match on the unique key built in BuildAsset.
        Asset? existing = this.assetRepository.GetAssetByAssetUnique(
            assetUnique: incoming.AssetUnique, dbContext: dbContext, runInWchDb: false);

        if (existing == null)
        {
            // A blank MAC skips the fallback so devices without a MAC never match on an empty
            // value.
            if (string.IsNullOrWhiteSpace(incoming.Mac))
            {
                return null;
            }
            existing = this.assetRepository.GetAssetByMacAddress(
                mac: incoming.Mac, dbContext: dbContext, runInWchDb: false);
        }
        return existing;
    }

    /// <summary>
    /// Copies the freshly-built <paramref name="incoming"/> fields onto the
    /// previously-persisted <paramref name="existing"/> asset, honoring the
    /// lock flags of the name, type and custom fields.
    /// </summary>
    private static void MergeAsset(Asset existing, Asset incoming)
    {
        // Name and type go through GetValueToAssign with the asset's own lock flags.
        existing.AssetName = Utils.GetValueToAssign<string?>(
            valueExisting: existing.AssetName, valueNew: incoming.AssetName,
            isLockedInDatabase: existing.AssetNameLock);

        existing.Assettype = Utils.GetValueToAssign(
            valueExisting: existing.Assettype, valueNew: incoming.Assettype,
            isLockedInDatabase: existing.AssetTypeLock);

        // The bitwise OR adds the IoMT flag and keeps flags set by other scanners.
        existing.ScannedBy |= ScannedBy.IoMt;

        if (string.IsNullOrWhiteSpace(existing.IPAddress)
            || !string.IsNullOrWhiteSpace(incoming.IPAddress))
        {
            // The numeric form is compared, so the address and its numeric value change only
            // together.
            if (!string.IsNullOrWhiteSpace(incoming.IPAddress) && !existing.IPNumeric.Equals(incoming.IPNumeric))
            {
                existing.IPAddress = incoming.IPAddress;
                existing.IPNumeric = incoming.IPNumeric;
            }
        }

        // MAC is passed with the lock flag fixed to true instead of a stored flag.
        existing.Mac = Utils.GetValueToAssign(valueExisting: existing.Mac, valueNew: incoming.Mac, isLockedInDatabase: true);

        // Bump "Last seen" forward only; never rewind it.
        if (incoming.Lastseen > existing.Lastseen)
        {
            existing.Lastseen = incoming.Lastseen;
        }

        // Overwritten on every merge, unlike Lastseen.
        existing.LastChanged = incoming.LastChanged;

        // OS fields are passed with the lock flag fixed to false.
        existing.OScode = Utils.GetValueToAssign(valueExisting: existing.OScode, valueNew: incoming.OScode, isLockedInDatabase: false);
        existing.BuildNumber = Utils.GetValueToAssign(valueExisting: existing.BuildNumber, valueNew: incoming.BuildNumber, isLockedInDatabase: false);
        existing.Version = Utils.GetValueToAssign(valueExisting: existing.Version, valueNew: incoming.Version, isLockedInDatabase: false);

        // Only the first AssetCustom row on each side is merged; nothing happens if either side
        // has none.
        if (existing.AssetCustom?.Any() == true
            && incoming.AssetCustom?.Any() == true)
        {
            var existingCustom = existing.AssetCustom[0];
            var incomingCustom = incoming.AssetCustom[0];

            // State is copied without any lock check.
            existingCustom.State = incomingCustom.State;
            existingCustom.Manufacturer = Utils.GetValueToAssign(
                valueExisting: existingCustom.Manufacturer,
                valueNew: incomingCustom.Manufacturer,
                isLockedInDatabase: existingCustom.ManufacturerLock);
            existingCustom.Model = Utils.GetValueToAssign(
                valueExisting: existingCustom.Model,
                valueNew: incomingCustom.Model,
                isLockedInDatabase: existingCustom.ModelLock);
            existingCustom.Serialnumber = Utils.GetValueToAssign(
                valueExisting: existingCustom.Serialnumber,
                valueNew: incomingCustom.Serialnumber,
                isLockedInDatabase: existingCustom.SerialnumberLock);
            // The scanned serial follows any non-empty incoming serial, regardless of
            // SerialnumberLock; e.g. incoming "" keeps the old one, "SN9" replaces it.
            existingCustom.SerialNumberScanned = string.IsNullOrEmpty(incomingCustom.Serialnumber)
                ? existingCustom.SerialNumberScanned
                : incomingCustom.Serialnumber;
        }
    }

    /// <summary>
    /// Inserts or updates <paramref name="asset"/>, then every
    /// <see cref="AssetCustom"/> row hanging off it.
    /// </summary>
    private void PersistAssetGraph(Asset asset, IDbContext dbContext)
    {
        // The asset is saved before its AssetCustom rows, which hang off it.
        this.assetRepository.AddOrUpdateAndSave(entity: asset, dbContext: dbContext);

        this.assetCustomRepository.AddOrUpdateAndSave(
            entities: asset.AssetCustom, dbContext: dbContext);
    }

    /// <summary>
    /// Adds a newly inserted asset to the default group; ids of 0 or less are skipped.
    /// </summary>
    private void AssignAssetToDefaultGroup(int assetId, IDbContext dbContext)
    {
        if (assetId <= 0)
        {
            return;
        }

        this.assetGroupRepository.AddAssetsToDefaultGroup(
            assetIds: [assetId],
            dbContext: dbContext);
    }

    /// <summary>
    /// All messages go to the IoMT log section, on the console; the level defaults to Error when
    /// not given.
    /// </summary>
    private static void LogEF(string message, Exception? ex = null, LogLevel level = LogLevel.Error)
    {
        Logger.LogSection(LogSection.IoMT, level, ex, message, LoggingType.Console);
    }
}
