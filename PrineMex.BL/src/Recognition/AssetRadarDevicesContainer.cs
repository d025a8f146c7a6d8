using Ralvorix.EF.Toolkit;
using Ralvorix.PassiveScanning;
using Ralvorix.PassiveScanning.Domain;
using Ralvorix.PassiveScanning.Identity;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.BL.Recognition;

/// <summary>
/// IMPORTANT: This class is not thread safe.
/// It's intended to be used as a in-memory cache for storing CaptureDetails that are going to be synced into the database.
///
/// Expected flow of data:
/// 1) initialize before scan starts
/// 2) publish - add existing data
/// 3) TryAddNew - as scans are returning
/// 4) sync to database
/// 5) clear - no data is left in memory
/// </summary>
public class AssetRadarDevicesContainer : IAssetRadarDevicesContainer
{
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IDateTimeService _dateTimeService;
    private readonly IAssetRadarDeviceRepository _assetRadarDeviceRepository;
    private readonly IRecognitionManager _recognitionManager;
    /// <summary>
    /// MAC keys are case-insensitive, so "AA:BB" and "aa:bb" are one device.
    /// </summary>
    private ConcurrentDictionary<string, CaptureDetails> _captureDetails = new(StringComparer.InvariantCultureIgnoreCase);

    public AssetRadarDevicesContainer(IDbContextFactory dbContextFactory, IDateTimeService dateTimeService,
        IAssetRadarDeviceRepository assetRadarDeviceRepository, IRecognitionManager recognitionManager)
    {
        _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _assetRadarDeviceRepository = assetRadarDeviceRepository ??
                                      throw new ArgumentNullException(nameof(assetRadarDeviceRepository));
        _recognitionManager = recognitionManager ?? throw new ArgumentNullException(nameof(recognitionManager));
    }

    public void Initialize()
    {
        // Replaces the whole cache with the database contents; any entries already held are
        // dropped.
        Publish(Load());
    }

    public IReadOnlyCollection<CaptureDetails> Load()
    {
        Logger.LogSection(LogSection.ServiceManager, LogLevel.Debug, "Loading existing devices from the database",
            LoggingType.Trace);

        DateTime dbTime = _dateTimeService.GetDatabaseDateTime();
        // Only devices seen in the last five days are loaded into memory.
        DateTime minimumLastSeenDate = dbTime.AddDays(-5);

        using var context = new ContextManager(_dbContextFactory, null, null,
            54,
            // ReSharper disable StringLiteralTypo
            "common", "tsys_scan");
        // ReSharper restore StringLiteralTypo
        var result = _assetRadarDeviceRepository.GetExistingDevices(context.Context, minimumLastSeenDate)
            .ToDictionary(d => d.MacAddress, d => d.MapToCaptureDetails(dbTime),
                StringComparer.InvariantCultureIgnoreCase);

        AddCaptureDetailsData(result, context.Context);
        SetCurrentSyncPending(result.Values);

        // Returns a copy so callers cannot change the dictionary just built.
        return result.Values.ToList();
    }

    public void Publish(IReadOnlyCollection<CaptureDetails> devices)
    {
        // incremental updates don't play well with ConcurrentDictionary,
        // since operations are not atomic, we are going to create new object with easily distinguishable GetHashCode
        // (based on the data fetched)
        _captureDetails = new ConcurrentDictionary<string, CaptureDetails>(
            devices.Select(d => new KeyValuePair<string, CaptureDetails>(d.MacAddress, d)),
            StringComparer.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Loaded devices are flagged so the next sync re-checks their asset link.
    /// </summary>
    private static void SetCurrentSyncPending(IEnumerable<CaptureDetails> results)
    {
        // all devices that we fetch should be marked as AssetSyncPending = true
        foreach (CaptureDetails r in results)
            r.AssetSyncPending = true;
    }

    private void AddCaptureDetailsData(Dictionary<string, CaptureDetails> captureDetails, IDbContext dbContext)
    {
        var macAddressList = captureDetails.Keys.ToList();
        Dictionary<string, IEnumerable<CaptureDetailsData>> fingerPrintsByMacAddress =
            _recognitionManager.FetchFingerPrintsByMacAddresses(macAddressList, dbContext)
                .GroupBy(f => f.MacAddress, StringComparer.InvariantCultureIgnoreCase)
                .ToDictionary(g => g.Key,
                    g => g.Select(f => new CaptureDetailsData(
                        (long)Enum.Parse(typeof(FingerPrintIds), f.InstrumentId.ToString()), f.FingerPrintData,
                        (int)Disposition.New, f.CaptureProtocol, f.Origin)), StringComparer.InvariantCultureIgnoreCase);

        foreach (CaptureDetails details in captureDetails.Values)
        {
            if (fingerPrintsByMacAddress.TryGetValue(details.MacAddress, out IEnumerable<CaptureDetailsData> items)
               )
                details.AddDetailsRange(items);

            // Evaluated after fingerprints are attached, since the check reads them.
            details.IsAndroidRandomized = IsAndroidRandomized(details);
        }
    }


    /// <summary>
    /// Checks if the given CaptureDetails contains an Android randomized DHCP fingerprint.
    /// </summary>
    /// <param name="details"></param>
    /// <returns></returns>
    private static bool IsAndroidRandomized(CaptureDetails details)
    {
        foreach (CaptureDetailsData captureDetail in details.GetAllDetails())
        {
            // Only DHCPv4 fingerprints with data can reveal a randomized Android MAC.
            if (captureDetail.Protocol != CaptureProtocol.Dhcpv4 || string.IsNullOrWhiteSpace(captureDetail.Data))
                continue;

            Dhcpv4Info dhcpv4Info;
            try
            {
                dhcpv4Info = JsonConvert.DeserializeObject<Dhcpv4Info>(captureDetail.Data);
            }
            catch (JsonException ex)
            {
                Logger.LogSection(LogSection.ServiceManager, LogLevel.Debug, ex,
                    $"Unable to deserialize DHCP information for device with MAC Address {details.MacAddress} while checking for possible android phone that has its mac randomized.",
                    LoggingType.Trace);
                // A malformed fingerprint is skipped so one bad record does not block the others.
                continue;
            }

            if (AndroidRandomizedMacDetector.IsAndroidRandomizedMacFromStoredFingerprint(details.MacAddress,
                    dhcpv4Info))
                return true;
        }

        return false;
    }

    public (bool MustPersist, CaptureDetails CaptureDetails) TryAddNew(CaptureDetails captureDetails)
    {
        if (captureDetails is null)
            throw new ArgumentNullException(nameof(captureDetails));

        // The MAC is the cache key, so an empty one is rejected.
        if (string.IsNullOrEmpty(captureDetails.MacAddress)) 
            throw new ArgumentNullException(nameof(captureDetails.MacAddress), "MAC address cannot be null or empty.");

        // GetOrAdd keeps the first entry for a MAC; callers must work with the returned instance.
        CaptureDetails storedCaptureDetails = _captureDetails.GetOrAdd(captureDetails.MacAddress, captureDetails);
        // MustPersist is true only when this exact instance was newly stored, compared by
        // reference.
        return (storedCaptureDetails == captureDetails, storedCaptureDetails);
    }

    public void Clear()
    {
        _captureDetails.Clear();
    }

    public bool Remove(string macAddress)
    {
        return _captureDetails.TryRemove(macAddress, out _);
    }

    public CaptureDetails Get(string macAddress)
    {
        _captureDetails.TryGetValue(macAddress, out CaptureDetails details);
        return details;
    }

    public bool IsAnyDirty()
    {
        return _captureDetails.Values.Any(d => d.IsDirty);
    }

    public IEnumerable<CaptureDetails> GetAllDirty()
    {
        // Materialized so callers get a snapshot while the cache keeps changing.
        return _captureDetails.Values.Where(d => d.IsDirty).ToList();
    }

    public int Count => _captureDetails.Count;

    public int EvictPersistedStaleDevices(DateTime minimumLastSeen, int maxCacheSize)
    {
        int removed = 0;

        // Pass 1: remove persisted (no dirty/new data) devices whose LastSeen is before minimumLastSeen.
        // Devices with dirty/new details are skipped so they can still be inserted into Recognition.
        foreach (KeyValuePair<string, CaptureDetails> kvp in _captureDetails)
        {
            CaptureDetails details = kvp.Value;
            // DeviceId 0 means not yet saved, so unsaved devices are never evicted here.
            if (!details.IsDirty && details.DeviceId != 0 &&
                !details.HasAnyDirtyOrNewDetails() && details.LastSeen < minimumLastSeen)
                if (_captureDetails.TryRemove(kvp.Key, out _))
                    removed++;
        }

        // Pass 2 (controlled degradation): if the cache is still above the configured hard cap,
        // remove the oldest persisted (LastSeen-ordered) entries until it fits. Persisted entries are
        // preferred so new pending observations are sacrificed last.
        if (_captureDetails.Count > maxCacheSize)
        {
            // Example: 1200 entries with a cap of 1000 removes up to 200 of the oldest saved,
            // clean devices.
            int toRemove = _captureDetails.Count - maxCacheSize;
            foreach (KeyValuePair<string, CaptureDetails> kvp in _captureDetails
                         .Where(kvp => kvp.Value.DeviceId != 0 && !kvp.Value.IsDirty &&
                                       !kvp.Value.HasAnyDirtyOrNewDetails())
                         .OrderBy(kvp => kvp.Value.LastSeen)
                         .Take(toRemove)
                         .ToList())
            {
                // Only saved, clean entries are candidates, so the cache can stay above the cap
                // when too few qualify.
                if (_captureDetails.TryRemove(kvp.Key, out _))
                    removed++;
            }
        }

        return removed;
    }
}
