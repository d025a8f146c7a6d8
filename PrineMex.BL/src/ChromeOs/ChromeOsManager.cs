/*
 * Links Chrome OS device records returned by a service agent to inventory assets and keeps those
 * assets up to date. A device is matched to an asset first through a DeviceId-to-asset-id map and
 * then through its MacAddress or EthernetMacAddress, and a match that already belongs to a
 * different DeviceId is dropped. CreateNewChromeOsAsset builds a candidate laptop asset, and
 * UpdateAssetData either merges that candidate into an existing asset field by field, passing each
 * field's lock flag to GetValueToAssign, or returns it as new. RescanAsset turns an asset id into
 * its stored ChromeOs record, picks a Chrome OS credential and rescans that one device. All fields
 * are readonly injected services, so no mutable state is shared between calls.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Domain;
using PrineMex.Domain.ChromeOs;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.ChromeOs;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.MacAddresses;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using static PrineMex.Utilities.Utils;
using OperatingSystem = PrineMex.Domain.OperatingSystem;

namespace PrineMex.BL.ChromeOs;

public sealed partial class ChromeOsManager : IChromeOsManager
{
    private readonly IChromeOsServiceAgent chromeOsServiceAgent;
    private readonly IChromeOsRepository chromeOsRepository;
    private readonly IAssetRepository assetRepository;
    private readonly IAssetGroupRepository assetGroupRepository;
    private readonly IScanConfig scanConfig;
    private readonly IDbContextFactory dbContextFactory;
    private readonly IDatabase dB;
    private readonly IDateTimeService dateTimeService;
    private readonly IIndirectScanRepository indirectScanRepository;
    private readonly IAssetMacAddressRepository assetMacAddressRepository;
    private readonly IEchoGroupManager echoGroupManager;

    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException naming the
    /// parameter, so a half-built manager can never exist.
    /// </summary>
    public ChromeOsManager(
        IChromeOsServiceAgent chromeOsServiceAgent,
        IChromeOsRepository chromeOsRepository,
        IAssetRepository assetRepository,
        IAssetGroupRepository assetGroupRepository,
        IScanConfig scanConfig,
        IDbContextFactory dbContextFactory,
        IDatabase dB,
        IDateTimeService dateTimeService,
        IIndirectScanRepository indirectScanRepository,
        IAssetMacAddressRepository assetMacAddressRepository,
        IEchoGroupManager echoGroupManager)
    {
        this.chromeOsServiceAgent = chromeOsServiceAgent
            ?? throw new ArgumentNullException(nameof(chromeOsServiceAgent));
        this.chromeOsRepository = chromeOsRepository
            ?? throw new ArgumentNullException(nameof(chromeOsRepository));
        this.assetRepository = assetRepository
            ?? throw new ArgumentNullException(nameof(assetRepository));
        this.assetGroupRepository = assetGroupRepository
            ?? throw new ArgumentNullException(nameof(assetGroupRepository));
        this.scanConfig = scanConfig
            ?? throw new ArgumentNullException(nameof(scanConfig));
        this.dbContextFactory = dbContextFactory
            ?? throw new ArgumentNullException(nameof(dbContextFactory));
        this.dB = dB
            ?? throw new ArgumentNullException(nameof(dB));
        this.dateTimeService = dateTimeService
            ?? throw new ArgumentNullException(nameof(dateTimeService));
        this.indirectScanRepository = indirectScanRepository
            ?? throw new ArgumentNullException(nameof(indirectScanRepository));
        this.assetMacAddressRepository = assetMacAddressRepository
            ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
        this.echoGroupManager = echoGroupManager
            ?? throw new ArgumentNullException(nameof(echoGroupManager));
    }

    /// <summary>
    /// Passes null as the third argument, so no single device is selected; RescanAsset passes one
    /// DeviceId in that position. Each yielded list is one batch of devices from the agent.
    /// </summary>
    public IEnumerable<List<Domain.ChromeOs.ChromeOs>> ScanTarget(string user, string jsonServiceAccount) =>
        chromeOsServiceAgent.ScanChromeOsDevices(user, jsonServiceAccount, null);

    /// <summary>
    /// Stops pending scans for one scan server by clearing ScanNow on each of its Chrome OS
    /// scanning targets. It uses the factory passed in, not the injected one, and saves all the
    /// flags in one SaveChanges call on that context.
    /// </summary>
    public void Interrupt(
        string scanServer, IChromeOsScanningTargetRepository chromeOsScanningTargetRepository,
        IDbContextFactory dbContextFactory)
    {
        WriteLog($@"Chrome Os devices scanning cancelled", null, LogLevel.Debug);
        using var context = dbContextFactory.Create(69, nameof(ChromeOsManager), nameof(Interrupt));
        var scanningTargets = chromeOsScanningTargetRepository.GetByServerName(scanServer, context);
        foreach (var chromeOsScanningTarget in scanningTargets)
        {
            chromeOsScanningTarget.ScanNow = false;
        }

        context.SaveChanges();
    }

    public CredentialCheckResult IsValidCredential(SystemCredential credential)

        => chromeOsServiceAgent.IsValidCredential(credential);

    /// <summary>
    /// Resolves the asset for a scanned device. A known DeviceId wins outright. Otherwise the MAC
    /// lookup runs when either MAC is set, and null is returned when both are null.
    /// </summary>
    private Asset? GetAssetBasedOnId(
        Dictionary<string, int> chromeOsAssetIds,
        Domain.ChromeOs.ChromeOs chromeOs, IDbContext context)
    {
        if (chromeOsAssetIds.TryGetValue(chromeOs.DeviceId, out var assetId))
        {
            return assetRepository.GetAssetWithAssetCustom(assetId, context);
        }

        if (chromeOs.MacAddress != null)
        {
            return GetAssetAndChromeOs(chromeOs, context);
        }

        return chromeOs.EthernetMacAddress == null ? null : GetAssetAndChromeOs(chromeOs, context);
    }


    /// <summary>
    /// Looks up an asset by MAC address. If the found asset is already tied to a ChromeOs record
    /// with another DeviceId, null is returned so the device is not merged into someone else's
    /// asset.
    /// </summary>
    private Asset? GetAssetAndChromeOs(Domain.ChromeOs.ChromeOs chromeOs, IDbContext context)
    {
        Asset? asset = null;
        if (chromeOs.EthernetMacAddress != null)
        {
            asset = assetRepository.GetAssetByMacAddress(chromeOs.EthernetMacAddress, context);
        }

        if (chromeOs.MacAddress != null)
        {
            // When both addresses are set, the MacAddress lookup runs last and its result wins,
            // unless it is null, in which case the ethernet lookup result is kept.
            asset = assetRepository.GetAssetByMacAddress(chromeOs.MacAddress, context) ?? asset;
        }

        if (asset == null)
        {
            return null;
        }

        // check if there is already a ChromeOs with a same mac address but with a different asset id or other id
        // in that case it should be ignored as a duplicated asset	
        var foundChromeOs = chromeOsRepository.GetChromeOsByAssetId(asset.Id, FetchType.None, context);
        // No ChromeOs record uses this asset yet, so the device may claim it.
        if (foundChromeOs == null)
        {
            return asset;
        }

        return foundChromeOs.DeviceId == chromeOs.DeviceId ? asset : null;
    }

    /// <summary>
    /// Takes the entry whose calendar day equals the latest Date in the list and divides its
    /// ActiveTime by 1000. For example, an ActiveTime of 5400000 on the most recent day yields
    /// 5400. A null list, or no ActiveTime on the chosen entry, yields null.
    /// </summary>
    private static Decimal? ComputeJamf(List<ChromeOsActiveTimeRange>? chromeOsActivityDate)
    {
        var latest =
            chromeOsActivityDate?.FirstOrDefault(x =>
                x.Date?.Date == chromeOsActivityDate.Max(c => c.Date)?.Date);
        return latest?.ActiveTime is null ? null : (decimal)latest.ActiveTime / 1000;
    }

    /// <summary>
    /// Stamps the device and each of its child collections (TPMs, recent users, volumes, active
    /// time ranges) with one timestamp. Null collections are skipped.
    /// </summary>
    private static void UpdateLastChanged(DateTime changedDateTime, Domain.ChromeOs.ChromeOs chromeOs)
    {
        chromeOs.LastChanged = changedDateTime;
        chromeOs.ChromeOsTpms?.ForEach(x => x.LastChanged = changedDateTime);
        chromeOs.RecentUsers?.ForEach(x => x.LastChanged = changedDateTime);
        chromeOs.Volumes?.ForEach(x => x.LastChanged = changedDateTime);
        chromeOs.ActiveTimeRanges?.ForEach(x => x.LastChanged = changedDateTime);
    }

    /// <summary>
    /// Appends the given assets to the group with id 0 and saves the group through the repository
    /// in the same context.
    /// </summary>
    private void UpdateAssetGroup(List<Asset> assets, IDbContext context)
    {
        var assetGroup = assetGroupRepository.GetAssetGroupById(0, context);
        assetGroup.Assets.AddRange(assets);

        assetGroupRepository.UpdateAndSave(assetGroup, context);
    }

    /// <summary>
    /// Marks the asset as saved and changed at the given time by this server and service version.
    /// It adds the Abi flag to ScannedBy with a bitwise OR, so flags from other scan types stay
    /// set.
    /// </summary>
    private void UpdateAssetVariables(Asset asset, DateTime date)
    {
        asset.LastSaved = date;
        asset.LastChanged = date;
        asset.Scanserver = scanConfig.ThisServer;
        asset.ServiceVersion = scanConfig.ServiceVersion;
        asset.ScannedBy |= ScannedBy.Abi;

        // Lastseen and Lasttried move only when the configuration allows indirect scans of type
        // Abi to count as seen.
        if (scanConfig.SetLastSeenForIndirectScans(ScannedBy.Abi))
        {
            asset.Lastseen = date;
            asset.Lasttried = date;
        }

        // SiteID changes only when the configured site id parses as a decimal. Otherwise the
        // existing value is left as it is.
        if (decimal.TryParse(scanConfig.SiteId, out var siteId))
        {
            asset.SiteID = siteId;
        }
    }

    /// <summary>
    /// Builds a new, unsaved laptop asset from device data. The name is AnnotatedAssetId, or else
    /// "ChromeBook_" plus SerialNumber, or else "ChromeBook_" plus DeviceId when the serial is
    /// empty. The primary Mac prefers MacAddress over EthernetMacAddress.
    /// </summary>
    private Asset CreateNewChromeOsAsset(Domain.ChromeOs.ChromeOs chromeOs, string? assetUnique, DateTime date,
        IDbContext context)
    {
        var asset = new Asset
        {
            AssetName = !string.IsNullOrEmpty(chromeOs.AnnotatedAssetId)
                ? chromeOs.AnnotatedAssetId
                : String.IsNullOrEmpty(chromeOs.SerialNumber)
                    ? @"ChromeBook_" + chromeOs.DeviceId
                    : @"ChromeBook_" + chromeOs.SerialNumber,
            LocationID = -1,
            Assettype = AssetTypes.CommonLaptop,
            IPAddress = string.Empty,
            Mac = chromeOs.MacAddress ?? chromeOs.EthernetMacAddress,
            AssetUnique = GetAssetUnique(chromeOs, assetUnique, context)
        };

        List<AssetMacAddress> assetMacAdresses = new();
        // Only MAC addresses that are set and not all-zero are recorded. A device with both
        // addresses valid gets two AssetMacAddress rows, and a device with neither gets an empty
        // list.
        if (chromeOs.MacAddress != null && !MacAddressHelper.IsZeroMac(chromeOs.MacAddress))
        {
            assetMacAdresses.Add(new AssetMacAddress
            {
                Mac = chromeOs.MacAddress,
                FoundByLastScanTypeBitmask = ScannedBy.Abi
            });
        }

        if (chromeOs.EthernetMacAddress != null && !MacAddressHelper.IsZeroMac(chromeOs.EthernetMacAddress))
        {
            assetMacAdresses.Add(new AssetMacAddress
            {
                Mac = chromeOs.EthernetMacAddress,
                FoundByLastScanTypeBitmask = ScannedBy.Abi
            });
        }

        asset.AssetMacAddresses = assetMacAdresses;
        if (chromeOs.SystemRamTotal != null)
        {
            // Divides by 1024 * 1024; a SystemRamTotal of 8589934592 gives a Memory of 8192.
            asset.Memory = (decimal?)(chromeOs.SystemRamTotal / 1048576.0);
        }

        // Must run before the AssetCustom[0] assignments below, because it replaces AssetCustom
        // with a list that holds exactly one entry.
        SetAssetCustomVariables(asset, date);
        asset.AssetCustom[0].Manufacturer = @"Google";
        asset.AssetCustom[0].Serialnumber = chromeOs.SerialNumber;
        asset.AssetCustom[0].SerialNumberScanned = chromeOs.SerialNumber;
        asset.AssetCustom[0].Model = chromeOs.Model;
        asset.AssetCustom[0].Location = chromeOs.AnnotatedLocation;
        asset.Operatingsystems.Add(new OperatingSystem { Caption = @"Chrome OS" });


        return asset;
    }

    /// <summary>
    /// Fills the asset's user domain and name from the recent user with the latest LastLogin. The
    /// dictionary caches results per email, so the SQL lookup runs at most once per address.
    /// </summary>
    private void HandleAssets(IDictionary<string, UserIdentity> emailDictionaryValue,
        Domain.ChromeOs.ChromeOs chromeOs)
    {
        if (chromeOs.RecentUsers == null || !chromeOs.RecentUsers.Any())
        {
            return;
        }

        var email
            = chromeOs.RecentUsers.OrderByDescending(x => x.LastLogin).First().Email;


        // no, or an invalid email to search for
        if (string.IsNullOrWhiteSpace(email))
        {
            return;
        }

        // A cached entry may hold two nulls from an earlier failed lookup. In that case the
        // asset's user fields are cleared instead of queried again.
        if (emailDictionaryValue.TryGetValue(email, out var userIdentity))
        {
            chromeOs.Asset.Userdomain = userIdentity.UserDomain;
            chromeOs.Asset.Username = userIdentity.UserName;
            return;
        }

        using var dataTable = scanConfig.SqlRepository.GetAdUserByEmail(dB, email);
        if (dataTable is { Rows.Count: > 0 })
        {
            // Column 0 of the first row is read as the domain and column 1 as the user name.
            chromeOs.Asset.Userdomain = dataTable.Rows[0][0]?.ToString();
            chromeOs.Asset.Username = dataTable.Rows[0][1]?.ToString();
            emailDictionaryValue.Add(email, new UserIdentity(chromeOs.Asset.Userdomain, chromeOs.Asset.Username));
            return;
        }

        // A miss is cached too, so later devices with the same email skip the database.
        emailDictionaryValue.Add(email, new UserIdentity(null, null));
    }

    /// <summary>
    /// Chooses AssetUnique in order of precedence: the supplied assetUnique, then MacAddress, then
    /// EthernetMacAddress, then DeviceId. A MAC is used only if no asset already has it as
    /// AssetUnique. For example, with no supplied value and a MacAddress already taken, a free
    /// EthernetMacAddress is used.
    /// </summary>
    private string GetAssetUnique(Domain.ChromeOs.ChromeOs chromeOs, string? assetUnique, IDbContext context)
    {
        var unique = chromeOs.DeviceId;
        // asset found based in asset unique / hostname match 
        if (!string.IsNullOrEmpty(assetUnique))
        {
            unique = assetUnique;
        }
        // asset found based in mac address -> check for asset with the same asset unique

        else if (!string.IsNullOrEmpty(chromeOs.MacAddress) &&
                 assetRepository.GetAssetByAssetUnique(chromeOs.MacAddress, context) == null)
        {
            unique = chromeOs.MacAddress;
        }
        // asset found based in mac address -> check for asset with the same asset unique
        else if (!string.IsNullOrEmpty(chromeOs.EthernetMacAddress) &&
                 assetRepository.GetAssetByAssetUnique(chromeOs.EthernetMacAddress, context) == null)
        {
            unique = chromeOs.EthernetMacAddress;
        }

        return unique;
    }

    /// <summary>
    /// Sets first-seen data and replaces AssetCustom with a single Normal-state entry, discarding
    /// any previous entries.
    /// </summary>
    private static void SetAssetCustomVariables(Asset asset, DateTime date)
    {
        asset.Firstseen = date;
        asset.AssetTypeLock = false;
        asset.AssetCustom = new()
        {
            new()
            {
                State = StateTypes.Normal
            }
        };
        asset.ManualMAC = false;
    }

    /// <summary>
    /// The factory always runs first, so the candidate's AssetUnique is known before the lookup.
    /// The existing asset is then taken from possibleAsset, or else from the candidate's
    /// AssetUnique, or else from the supplied assetUnique. When none is found, the candidate is
    /// returned unchanged.
    /// </summary>
    private Asset UpdateAssetData(Asset? possibleAsset, Func<Asset> createNewAssetMethod, string? assetUnique,
        IDbContext context, bool rescan, DateTime date)
    {
        var newAsset = createNewAssetMethod.Invoke();

        // check if asset unique already exists on a different device or the mac address is still in use 
        var foundAsset = possibleAsset ?? assetRepository.GetAssetByAssetUnique(newAsset.AssetUnique, context)
                         ?? assetRepository.GetAssetByAssetUnique(assetUnique, context);


        if (foundAsset != null)
        {
            foundAsset.AssetName =
                GetValueToAssign(foundAsset.AssetName, newAsset.AssetName, foundAsset.AssetNameLock);
            foundAsset.Assettype =
                GetValueToAssign(foundAsset.Assettype, newAsset.Assettype, foundAsset.AssetTypeLock);
            // Setting the app setting to exactly "true" lets a non-empty scanned IP replace an
            // existing one. Without it, the IP is replaced only when the stored one is blank or is
            // public while the scanned one is private.
            var overrideIpAddress = (ConfigurationManager.AppSettings["IpAssetUpdateWithPublicIPAddress"] ?? string.Empty) == "true";
            if (((string.IsNullOrWhiteSpace(foundAsset.IPAddress) || overrideIpAddress) && !string.IsNullOrWhiteSpace(newAsset.IPAddress))
                || ((foundAsset.IPAddress?.ToIpAddress()?.IsPublic() ?? false)
                    && (newAsset.IPAddress?.ToIpAddress()?.IsPrivate() ?? false)))
            {
                foundAsset.IPAddress = newAsset.IPAddress;
                foundAsset.IPNumeric = newAsset.IPNumeric;
            }

            // SiteID, Mac, OScode, Version and Memory pass true as the lock argument instead of a
            // per-field lock.
            foundAsset.SiteID = GetValueToAssign(foundAsset.SiteID, newAsset.SiteID, true);
            foundAsset.Mac = GetValueToAssign(foundAsset.Mac, newAsset.Mac, true);
            foundAsset.Description =
                GetValueToAssign(foundAsset.Description, newAsset.Description, foundAsset.Descriptionlock);
            foundAsset.OScode = GetValueToAssign(foundAsset.OScode, newAsset.OScode, true);
            foundAsset.Version = GetValueToAssign(foundAsset.Version, newAsset.Version, true);
            foundAsset.Memory = GetValueToAssign(foundAsset.Memory, newAsset.Memory, true);

            // Custom fields merge only when both assets have at least one AssetCustom entry, and
            // only the first entry of each is used.
            if (foundAsset.AssetCustom?.Any() == true && newAsset.AssetCustom?.Any() == true)
            {
                var foundAssetCustom = foundAsset.AssetCustom[0];
                var newAssetCustom = newAsset.AssetCustom[0];

                // On a rescan, the state returns to Normal only when the configuration allows a
                // change from the current state.
                if (rescan && scanConfig.CanChangeStateOnRescan(foundAssetCustom.State))
                {
                    WriteLog(@"Rescan of old asset. Setting default");
                    foundAssetCustom.State = StateTypes.Normal;
                }

                foundAssetCustom.Manufacturer = GetValueToAssign(foundAssetCustom.Manufacturer,
                    newAssetCustom.Manufacturer, foundAssetCustom.ManufacturerLock);
                foundAssetCustom.Model =
                    GetValueToAssign(foundAssetCustom.Model, newAssetCustom.Model, foundAssetCustom.ModelLock);
                foundAssetCustom.SystemSku = GetValueToAssign(foundAssetCustom.SystemSku, newAssetCustom.SystemSku,
                    foundAssetCustom.LockSystemSku, true);
                foundAssetCustom.PurchaseDate = GetValueToAssign(foundAssetCustom.PurchaseDate,
                    newAssetCustom.PurchaseDate, foundAssetCustom.PurchaseDateLock, true);
                foundAssetCustom.Warrantydate = GetValueToAssign(foundAssetCustom.Warrantydate,
                    newAssetCustom.Warrantydate, foundAssetCustom.WarrantyDateLock, true);
                foundAssetCustom.Contact = GetValueToAssign(foundAssetCustom.Contact, newAssetCustom.Contact,
                    foundAssetCustom.ContactLock, true);
                foundAssetCustom.Model =
                    GetValueToAssign(foundAssetCustom.Model, newAssetCustom.Model, foundAssetCustom.ModelLock);
                foundAssetCustom.Serialnumber = GetValueToAssign(foundAssetCustom.Serialnumber,
                    newAssetCustom.Serialnumber, foundAssetCustom.SerialnumberLock);
                // SerialNumberScanned ignores SerialnumberLock and takes any non-empty scanned
                // serial.
                foundAssetCustom.SerialNumberScanned = String.IsNullOrEmpty(newAssetCustom.Serialnumber)
                    ? foundAssetCustom.SerialNumberScanned
                    : newAssetCustom.Serialnumber;
                foundAssetCustom.Location = GetValueToAssign(foundAssetCustom.Location, newAssetCustom.Location,
                    foundAssetCustom.LocationLock, true);
                foundAssetCustom.Lastchanged = date;
            }

            return foundAsset;
        }

        WriteLog($@"Creating new asset (Unique: {newAsset.AssetUnique})");
        return newAsset;
    }

    private static void WriteLog(string message, Exception? e = null, LogLevel type = LogLevel.Debug) 
        => Logger.LogSection(LogSection.DL, type, e, message, LoggingType.Broadcast);

    /// <summary>
    /// Returns false when the asset or its ChromeOs record is missing, or when any exception
    /// occurs, which is logged at Error level. The context lives until the try block ends, so it is
    /// still open while the device is rescanned.
    /// </summary>
    public bool RescanAsset(int assetId)
    {
        WriteLog($"Started RescanAsset for Asset ID [{assetId}");
        try
        {
            using var contextManager = new ContextManager(
                dbContextFactory);

            var existingAsset = assetRepository.FindById(assetId, contextManager.Context);

            if (existingAsset == null)
            {
                WriteLog($"Asset with ID = {assetId} not found, the rescan is cancelled.");
                return false;
            }

            var chromeOs = chromeOsRepository.GetChromeOsByAssetId(assetId, FetchType.None, contextManager.Context);
            if (chromeOs == null)
            {
                return false;
            }

            return RescanAsset(chromeOs);
        }
        catch (Exception ex)
        {
            WriteLog($"Failed rescan for Asset ID [{assetId}", ex, LogLevel.Error);
            return false;
        }
    }

    /// <summary>
    /// Uses the first Chrome OS credential whose converted EtypeName is ChromeOsCredential. If a
    /// null converted entry is reached first, the search stops with null and the rescan is skipped
    /// with a warning.
    /// </summary>
    private bool RescanAsset(Domain.ChromeOs.ChromeOs existingChromeOs)
    {
        
        WriteLog($"Starting scanning for ChromeOs thingy {existingChromeOs.AnnotatedAssetId} with asset ID {existingChromeOs.AssetId}", null, LogLevel.Debug);

        var activeCredential = scanConfig.CredentialManager
            .GetCredentialsForType(CredentialType.ChromeOs)
            .Select(c => c.ToGenerated())
            .FirstOrDefault(x => x == null ? true : x.EtypeName == nameof(ChromeOsCredential));

        if (activeCredential == null)
        {
            WriteLog($"Skipping rescan of Chrome OS with name {existingChromeOs.AnnotatedAssetId} with asset ID {existingChromeOs.AssetId} because the corresponding credential couldn't be found.", null, LogLevel.Warning);
            return false;
        }

        // Only the stored DeviceId is requested, and the resulting batches go to
        // SaveChromeOsDevices, whose result becomes the method's result.
        var chromeOsList = chromeOsServiceAgent.ScanChromeOsDevices(activeCredential.Username, activeCredential.JsonKey, existingChromeOs.DeviceId);
        return SaveChromeOsDevices(chromeOsList);
    }

    /// <summary>
    /// An immutable domain and user-name pair stored in the email cache. Both values null means the
    /// email was looked up and not found.
    /// </summary>
    private sealed class UserIdentity
    {
        public UserIdentity(string? userDomain, string? userName)
        {
            UserDomain = userDomain;
            UserName = userName;
        }

        public string? UserDomain { get; }

        public string? UserName { get; }
    }
}
