/*
 * Turns the devices from an Intune container scan into inventory assets and keeps the container,
 * its device rows, MAC addresses, default group membership and indirect scan records in step with
 * them. SaveIntuneContainer is the central path: it replaces any stored container with the same
 * application id, drops devices whose asset type is excluded, and resolves each remaining device
 * to an existing or new asset. Devices that the echo group manager reports as exclusive to
 * DalteLor are handled apart from the rest. RescanAsset finds the container that holds an asset,
 * scans that whole container again with a matching SsoGraph credential, and sends the result
 * through the same save path. Interrupt clears the ScanNow flag on the scanning targets of one
 * server.
 */
using Ralvorix.EF.Toolkit;
using Ralvorix.FeatureToggles;
using Ralvorix.PassiveScanning.Domain;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Intune;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Intune;
using PrineMex.IBL.Recognition;
using PrineMex.IDL;
using PrineMex.IDL.ActiveDirectory;
using PrineMex.IDL.AzureAd;
using PrineMex.IDL.Intune;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.HttpClient;
using PrineMex.Utilities.MacAddresses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.BL
{
    public partial class IntuneManager : IIntuneManager
    {
        /// <summary>
        /// Agent that scans containers and checks credentials; the scan and credential-check
        /// methods pass their calls straight to it.
        /// </summary>
        private readonly IIntuneAgent _intuneScanningAgent;
        private readonly IIntuneContainerRepository _intuneContainerRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IDatabase _db;
        private readonly IDateTimeService _dateTimeService;
        private readonly IDbContextFactory _contextFactory;
        /// <summary>
        /// Taken from the scan config rather than injected, and not null-checked, so it is read
        /// with a null-conditional call when the location is set.
        /// </summary>
        private readonly ITsysIpLocations _tsysIpLocations;
        private readonly IScanConfig _scanConfig;
        private readonly IIntuneDeviceRepository _deviceRepository;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        private readonly IAdComputerRepository _adComputerRepository;
        private readonly IAzureAdObjectRepository _azureAdObjectRepository;
        private readonly IRecognitionManager _recognitionManager;
        private readonly IIndirectScanRepository _indirectScanRepository;
        private readonly IEchoGroupManager _echoGroupManager;

        /// <summary>
        /// Throws ArgumentNullException for any null dependency. Only the IP location lookup is
        /// derived rather than passed in.
        /// </summary>
        public IntuneManager(IIntuneAgent intuneScanningAgent, IIntuneContainerRepository intuneContainerRepository, IAssetRepository assetRepository, IDbContextFactory contextFactory, IScanConfig scanConfig, IIntuneDeviceRepository deviceRepository, IAssetMacAddressRepository assetMacAddressRepository, IDatabase db, IDateTimeService dateTimeService, IAssetGroupRepository assetGroupRepository, IAdComputerRepository adComputerRepository, IAzureAdObjectRepository azureAdObjectRepository, IRecognitionManager recognitionManager, IIndirectScanRepository indirectScanRepository, IEchoGroupManager echoGroupManager)
        {
            _intuneScanningAgent = intuneScanningAgent ?? throw new ArgumentNullException("intuneScanningAgent");
            _intuneContainerRepository = intuneContainerRepository ?? throw new ArgumentNullException("intuneContainerRepository");
            _assetRepository = assetRepository ?? throw new ArgumentNullException("assetRepository");
            _contextFactory = contextFactory ?? throw new ArgumentNullException("contextFactory");
            _scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
            _deviceRepository = deviceRepository ?? throw new ArgumentNullException("deviceRepository");
            _db = db ?? throw new ArgumentNullException("db");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            // Must run after _scanConfig is assigned, because it reads the field and not the
            // parameter.
            _tsysIpLocations = _scanConfig.TsysIPLocations;
            _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException("assetMacAddressRepository");
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException("assetGroupRepository");
            _adComputerRepository = adComputerRepository ?? throw new ArgumentNullException("adComputerRepository");
            _azureAdObjectRepository = azureAdObjectRepository ?? throw new ArgumentNullException("azureAdObjectRepository");
            _recognitionManager = recognitionManager ?? throw new ArgumentNullException("recognitionManager");
            _indirectScanRepository = indirectScanRepository ?? throw new ArgumentNullException("indirectScanRepository");
            _echoGroupManager = echoGroupManager ?? throw new ArgumentNullException("echoGroupManager");
        }

        /// <summary>
        /// Passes straight to the agent; storing the result is left to SaveIntuneContainer.
        /// </summary>
        public IntuneContainer ScanIntuneContainer(string email, Guid appId, string password)
        {
            return _intuneScanningAgent.ScanIntuneContainer(email, appId, password);
        }

        public CredentialCheckResult IsValidCredential(SystemCredential credential)
        {
            return _intuneScanningAgent.IsValidCredential(credential);
        }

        /// <summary>
        /// Returns false for a null container and also when any step throws, since the catch below
        /// logs the error instead of rethrowing. A rescan that yields no container therefore
        /// reports false without touching stored data.
        /// </summary>
        public bool SaveIntuneContainer(IntuneContainer container, IDbContext dbContext)
        {
            if (container == null)
            {
                return false;
            }

            try
            {
                // Read once so that every device in this save is judged by the same setting.
                var makeIndirect = _scanConfig.MakeActiveIndirect(ScannedBy.Intune);
                // One database timestamp is shared by all assets, MAC updates and indirect scan
                // records written by this call.
                var now =  _dateTimeService.GetDatabaseDateTime();

                // Guid.Parse throws on an application id that is not a GUID, which ends in the
                // catch and a false result. The old container object stays in memory after its
                // rows are removed, so its device-to-asset links can still be reused further down.
                var existingContainer = _intuneContainerRepository.GetByAppId(Guid.Parse(container.AppId), dbContext);
                if (existingContainer != null)
                {
                    // Device rows go first, then the container row, so the container is rebuilt
                    // from this scan alone.
                    _deviceRepository.RemoveBy(x => x.IntuneContainerId == existingContainer.Id, null);
                    _intuneContainerRepository.RemoveBy(x => x.Id == existingContainer.Id, null);
                }

                // A device whose asset type has an entry in the exclusion table counts as
                // unsupported. When there is no table, every device passes.
                var unsupportedDevices = container.IntuneDevices.Where(x => !IsValidOs(x)).ToList();
                container.IntuneDevices = container.IntuneDevices.Except(unsupportedDevices).ToList();

                if (_scanConfig.TsysAssetTypeExclude != null)
                {
                    unsupportedDevices.AddRange(container.IntuneDevices.Where(IsExcludedOS).ToList());
                    container.IntuneDevices = container.IntuneDevices.Except(unsupportedDevices).ToList();
                }

                var userEmailCache = new Dictionary<string, UserIdentity>(StringComparer.InvariantCultureIgnoreCase);
                var dalteLorExclusiveDevices = new List<IntuneDevice>();
                foreach (var device in container.IntuneDevices)
                {
                    // A candidate asset is built only for devices without a linked asset. It feeds
                    // the exclusivity check and later serves as the fallback match or the new
                    // asset.
                    var assetByIntuneDevice = device.Asset == null ? GetAssetBasedOnIntuneDevice(device, now, userEmailCache) : null;
                    var asset = device.Asset ?? assetByIntuneDevice;

                    // Any of the candidate's identifiers may be null when the device already has
                    // an asset. The call also returns the IP it judged by and, when it knows one,
                    // an asset id.
                    if (_echoGroupManager.IsExclusiveToDalteLor(
                            asset?.AssetUnique,
                            asset?.IPAddress,
                            asset?.Mac,
                            dbContext,
                            out var ipAddress,
                            out var resultAssetId))
                    {
                        device.IsDalteLorExclusive = true;

                        // The device's own asset id is preferred, then the id from the exclusivity
                        // check. For example, no linked asset and a result id of 42 gives 42. A 0
                        // from both means the device has nothing to link to.
                        var assetId = device.Asset?.Id ?? 0;
                        if (assetId == 0)
                        {
                            assetId = resultAssetId ?? 0;
                        }

                        if (assetId == 0)
                        {
                            Logger.LogSection(LogSection.Intune, LogLevel.Debug,
                                $"Device '{device.DeviceName}' has ip {ipAddress} that is exclusive to the ls-agent. It will have to be removed from the intuneContainer");

                            // Queued devices are removed from the container just before it is
                            // saved.
                            dalteLorExclusiveDevices.Add(device);
                        }
                        else
                        {
                            Logger.LogSection(
                                LogSection.Intune,
                                LogLevel.Debug,
                                $"Device '{device.DeviceName}' has wifi mac address '{ipAddress}' that is no longer exclusive to the ls-agent. Any previous link with another asset will be removed.");

                            // Clearing the navigation while setting AssetId keeps the link by id
                            // only, so no other asset object is attached to this device.
                            device.Asset = null;
                            device.AssetId = assetId;

                            _assetMacAddressRepository.MarkLastSeenByScanType(
                                new[] { device.WiFiMacAddress },
                                ScannedBy.Intune,
                                wasFound: true,
                                dbContext: dbContext);
                        }

                        // Exclusive devices skip the asset update, the MAC bookkeeping and
                        // fingerprinting below.
                        continue;
                    }

                    if (device.Asset == null)
                    {
                        // Match order: the asset linked to the same IntuneId in the replaced
                        // container, then the lookups inside the helper, then the candidate built
                        // above.
                        device.Asset = GetAssetBasedOnIntuneDevice(
                            existingContainer?.IntuneDevices.FirstOrDefault(d => d.IntuneId == device.IntuneId)?.Asset,
                            () => assetByIntuneDevice,
                            dbContext,
                            makeIndirect,
                            now,
                            Guid.Parse(device.AzureADDeviceId));
                    }

                    // Runs for matched and new assets alike, so both carry this scan's timestamps
                    // and the Intune scan flag.
                    UpdateAssetWithIntuneData(device.Asset, now);

                    // A positive Id marks an asset that already exists. A new one still has the
                    // default Id and is added without saving; the container save below commits the
                    // changes.
                    if (device.Asset.Id > 0)
                    {
                        // existing
                        SaveAssetMacAddress(device.Asset, device.WiFiMacAddress, _assetMacAddressRepository, dbContext);
                        _assetRepository.UpdateNoSave(device.Asset, dbContext);

                        // Updates the last-seen data for the device's raw WiFi MAC string, the
                        // same value passed to SaveAssetMacAddress above.
                        _assetMacAddressRepository.MarkLastSeenByScanType(
                            new[] { device.WiFiMacAddress },
                            ScannedBy.Intune,
                            wasFound: true,
                            dbContext: dbContext);
                    }
                    else
                    {
                        // new
                        _assetRepository.AddNoSave(device.Asset, dbContext);
                    }

                    device.AssetId = device.Asset.Id;
                    // Fingerprinting sends make, model and OS as JSON recognition input keyed by
                    // the asset's MAC. It is skipped entirely when the toggle is off.
                    if (FeatureTogglesProvider.IsCredentialfullFingerprintingEnabled)
                    {
                        var data = new SystemRecognitionData()
                        {
                            Make = device.Manufacturer,
                            Model = device.Model,
                            OsName = device.OperatingSystem,
                            OsVersion = device.OsVersion,
                        };
                        _recognitionManager.UpdateDeviceData(
                            new CaptureDetailsData(
                                CaptureProtocol.DeviceRecognitionInputData,
                                0,
                                JsonConvert.SerializeObject(data),
                                true),
                            device.Asset.Mac,
                            dbContext);
                    }

                }
                userEmailCache.Clear();

                // Only devices with no asset id leave the container. Exclusive devices that got an
                // id stay in it, but are kept out of the default group below.
                if (dalteLorExclusiveDevices.Count > 0)
                {
                    container.IntuneDevices = container.IntuneDevices.Except(dalteLorExclusiveDevices).ToList();
                }

                _intuneContainerRepository.AddOrUpdateAndSave(container, dbContext);

                // Exclusive devices are filtered out of default group membership even when they
                // have an asset id.
                _assetGroupRepository.AddAssetsToDefaultGroup(container.IntuneDevices.Where(x => !x.IsDalteLorExclusive).Select(x => x.AssetId).ToList(), dbContext);

                // Every device still in the container gets an indirect scan record, including
                // exclusive ones that kept an asset id.
                foreach (var device in container.IntuneDevices)
                {
                    _indirectScanRepository.AddOrUpdateAndSave(device.AssetId, ScannedBy.Intune, dbContext, now);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.Intune, LogLevel.Error, ex, $"Unexpected error while saving intune data.\n{ex.GetInnermostExceptionMessage()}");

                return false;
            }
        }

        /// <summary>
        /// Builds an unsaved asset from the device alone. Its unique key combines type, name,
        /// cleaned MAC, serial number, the Intune host type and the IntuneId as a GUID; a non-GUID
        /// IntuneId throws. The user is looked up by email, and the location comes from the asset's
        /// IP.
        /// </summary>
        private Asset GetAssetBasedOnIntuneDevice(IntuneDevice e, DateTime date, IDictionary<string, UserIdentity> cachedEmails)
        {
            var cleaner = new MacAddressCleaner();
            var mac = cleaner.Convert(e.WiFiMacAddress);

            // A null model with an apple OS throws inside the type mapping.
            var assetType = GetAssetTypeFromintuneDevice(e.OperatingSystem, e.Model);

            var unique = new Asset.CreateAssetUniqueModel
            {
                AssetType = assetType,
                Domain = null,
                AssetName = e.DeviceName,
                Mac = mac,
                SerialNumber = e.SerialNumber,
                HostType = HostType.Intune,
                DeviceGuid = Guid.Parse(e.IntuneId),
            };
            var asset = new Asset
            {
                Assettype = assetType,
                AssetUnique = Asset.CreateAssetUnique(unique),
                AssetName = e.DeviceName,
                Mac = mac,
                OScode = e.OsVersion,
                Version = e.OsVersion,
                Firstseen = date,
                LastChanged = date,
            };
            // Has to run before the new-device defaults so that username and domain are in place
            // on the candidate.
            SetUserDomainAndUserName(e, cachedEmails, asset);

            UpdateAssetWithNewIntuneDevice(e, asset, date);

            var locationId = _tsysIpLocations?.GetLocationIdForIp(asset.IPAddress);
            // Any missing or zero location id is stored as -1. For example, an IP with no location
            // gives null, which becomes -1, and an IP mapped to 7 keeps 7.
            asset.LocationID = locationId.HasValue && locationId.Value != 0 ? locationId.Value : -1;

            return asset;
        }

        /// <summary>
        /// Fills Userdomain and Username from the directory table that matches the device's email,
        /// lowercased. Answers are cached per email, misses included, so each address is queried at
        /// most once per save. Without an email the fields are left as they are.
        /// </summary>
        private void SetUserDomainAndUserName(IntuneDevice intuneDevice, IDictionary<string, UserIdentity> userEmailCache, Asset asset)
        {
            if (string.IsNullOrWhiteSpace(intuneDevice.EmailAddress))
            {
                return;
            }

            var userEmail = intuneDevice.EmailAddress.ToLowerInvariant();

            if (string.IsNullOrWhiteSpace(userEmail))
            {
                return;
            }

            // A cached miss holds a null pair, so the asset gets null domain and user without
            // another query.
            if (userEmailCache.TryGetValue(userEmail, out var userIdentity))
            {
                asset.Userdomain = userIdentity.GetDomain();
                asset.Username = userIdentity.GetUserName();
                return;
            }

            using var table = _scanConfig.SqlRepository.GetAdUserByEmail(_db, userEmail);

            if (table != null && table.Rows.Count > 0)
            {
                // Column 0 is read as the domain and column 1 as the user name, from the first
                // matching row only.
                asset.Userdomain = table.Rows[0][0]?.ToString();
                asset.Username = table.Rows[0][1]?.ToString();

                userEmailCache.Add(userEmail, new UserIdentity(asset.Userdomain, asset.Username));
            }
            else
            {
                // Stores the miss so that later devices with the same email skip the query.
                userEmailCache.Add(userEmail, new UserIdentity(null, null));
            }
        }

        /// <summary>
        /// Maps OS text to an asset type after trimming and lowercasing. For example, " Apple "
        /// with model "iPad Pro" gives Tablet, and "Windows" falls to Unknown. The apple cases test
        /// the model in order iphone, ipad, imac, and any other apple model falls through to
        /// AppleMacVirtualMachine.
        /// </summary>
        private static AssetTypes GetAssetTypeFromintuneDevice(string operatingSystem, string deviceModel)
        {
            var os = operatingSystem?.Trim().ToLowerInvariant();
            switch (os)
            {
                case "android":
                    return AssetTypes.Device;
                case "apple" when deviceModel.ToLowerInvariant().Contains("iphone"):
                    return AssetTypes.Phone;
                case "apple" when deviceModel.ToLowerInvariant().Contains("ipad"):
                    return AssetTypes.Tablet;
                case "apple" when deviceModel.ToLowerInvariant().Contains("imac"):
                    return AssetTypes.ImacDesktop;
                case "apple":
                    return AssetTypes.AppleMacVirtualMachine;
                case "chrome os":
                    return AssetTypes.ChromeOs;
                case "linux":
                    return AssetTypes.RaspberryPi;
                default:
                    return AssetTypes.Unknown;
            }
        }

        /// <summary>
        /// Resolves the asset to store for a device. The first match wins among the asset linked in
        /// the replaced container, an asset tied to the device's directory id, an asset with the
        /// same unique key, and an asset with the same MAC. A matched asset takes the fresh values
        /// wherever its lock flag is not true, so a null lock counts as unlocked. With no match,
        /// the candidate itself is returned as the new asset.
        /// </summary>
        private Asset GetAssetBasedOnIntuneDevice(Asset intuneSourceAsset, Func<Asset> assetByIntuneDeviceAccessor, IDbContext dbContext, bool makeIndirect, DateTime date, Guid deviceId)
        {
            // The accessor is called once, before the lookups. Callers reach this method only when
            // the device has no asset, so the candidate exists and its key and MAC can be read.
            var assetByIntuneDevice = assetByIntuneDeviceAccessor();

            var asset = intuneSourceAsset
                        ?? GetMatchingAsset(deviceId, dbContext)
                        ?? _assetRepository.GetAssetByAssetUnique(assetByIntuneDevice.AssetUnique, dbContext) // First check assetunique for matching asset.
                        ?? _assetRepository.GetAssetByMacAddress(assetByIntuneDevice.Mac, dbContext); // Only use this when none of the above is found.

            // Update data for existing asset
            if (asset != null)
            {
                if (asset.AssetNameLock != true) asset.AssetName = assetByIntuneDevice.AssetName;
                if (asset.AssetTypeLock != true) asset.Assettype = assetByIntuneDevice.Assettype;
                if (asset.Descriptionlock != true) asset.Description = assetByIntuneDevice.Description;

                // These fields have no lock and are overwritten on every match.
                asset.OScode = assetByIntuneDevice.OScode;
                asset.Version = assetByIntuneDevice.Version;
                asset.Mac = assetByIntuneDevice.Mac;
                asset.LastChanged = assetByIntuneDevice.LastChanged;
                asset.Memory = assetByIntuneDevice.Memory;
                asset.Username = assetByIntuneDevice.Username;

                // Only the first custom record on each side is compared, and only when both sides
                // have one.
                if (asset.AssetCustom?.Any() == true && assetByIntuneDevice.AssetCustom?.Any() == true)
                {
                    var assetCustom = asset.AssetCustom[0];
                    var newAssetCustom = assetByIntuneDevice.AssetCustom[0];

                    // When active scans count as indirect here and the config allows it for the
                    // current state, the state is reset to 1.
                    if (makeIndirect && _scanConfig.CanChangeStateOnRescan(assetCustom.State))
                    {
                        Log("Asset has had its state changed back to 'new' because it is seen for the first time indirectly");
                        assetCustom.State = 1;
                    }

                    if (assetCustom.ManufacturerLock != true) assetCustom.Manufacturer = newAssetCustom.Manufacturer;
                    if (assetCustom.LockSystemSku != true) assetCustom.SystemSku = newAssetCustom.SystemSku;
                    if (assetCustom.PurchaseDateLock != true) assetCustom.PurchaseDate = newAssetCustom.PurchaseDate;
                    if (assetCustom.WarrantyDateLock != true) assetCustom.Warrantydate = newAssetCustom.Warrantydate;
                    if (assetCustom.ContactLock != true) assetCustom.Contact = newAssetCustom.Contact;
                    if (assetCustom.LocationLock != true) assetCustom.Location = newAssetCustom.Location;
                    if (assetCustom.SerialnumberLock != true) assetCustom.Serialnumber = newAssetCustom.Serialnumber;
                    if (assetCustom.ModelLock != true) assetCustom.Model = newAssetCustom.Model;

                    assetCustom.Lastchanged = date;
                }
            }
            else
            {
                asset = assetByIntuneDevice;
                Log($"Creating new intune asset: {asset.AssetUnique}");
            }

            return asset;
        }

        /// <summary>
        /// Returns null whenever the Graph directory scanning toggle is off. Otherwise the device
        /// id is tried first against directory objects, then against AD computer object GUIDs, and
        /// the asset is loaded by the id found.
        /// </summary>
        private Asset GetMatchingAsset(Guid deviceId, IDbContext dbContext)
        {
            if (!FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled)
            {
                return null;
            }

            var assetId = _azureAdObjectRepository.GetAssetIdByDeviceId(deviceId, dbContext) ??
                          _adComputerRepository.GetAssetIdByObjectGuid(deviceId, dbContext);

            if (!assetId.HasValue)
            {
                return null;
            }

            return _assetRepository.GetAsset(assetId.Value, dbContext);
        }

        /// <summary>
        /// Stamps this scan onto the asset. The Intune flag is OR-ed into ScannedBy so that flags
        /// from other scan types are kept. Last seen and last tried change only when the config
        /// allows it for indirect Intune scans.
        /// </summary>
        private void UpdateAssetWithIntuneData(Asset asset, DateTime date)
        {
            asset.LastSaved = date;
            asset.LastChanged = date;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.ServiceVersion = _scanConfig.ServiceVersion;
            asset.ScannedBy |= ScannedBy.Intune;
            if (_scanConfig.SetLastSeenForIndirectScans(ScannedBy.Intune))
            {
                asset.Lastseen = date;
                asset.Lasttried = date;
            }

            var ctsHostTypes = new List<HostType>
            {
                HostType.Unknown,
                HostType.NonDefinedAsset,
                HostType.Device,
                HostType.Virtual
            };

            // A host type that is unset or generic becomes Intune. Any other host type, set by a
            // more specific scan, is kept.
            if (!asset.HostType.HasValue || ctsHostTypes.Contains(asset.HostType.Value))
            {
                asset.HostType = HostType.Intune;
            }
        }

        /// <summary>
        /// Replaces the MACs that carry the Intune bit with the device's cleaned WiFi MAC. Entries
        /// from other scan types are kept, and a bitmask that includes Intune along with other bits
        /// still counts as Intune.
        /// </summary>
        private static void SaveAssetMacAddress(Asset asset, string wifiMac, IAssetMacAddressRepository macAddressRepository, IDbContext dbContext)
        {
            var cleaner = new MacAddressCleaner();
            var intuneMac = cleaner.Convert(wifiMac);

            // An empty Intune MAC clears only the MACs Intune found on the asset.
            if (string.IsNullOrWhiteSpace(intuneMac))
            {
                // ToList takes a snapshot first, because removing from AssetMacAddresses while
                // enumerating it directly would throw.
                foreach (var ma in asset.AssetMacAddresses.Where(a => (a.FoundByLastScanTypeBitmask & ScannedBy.Intune) == ScannedBy.Intune).ToList())
                {
                    macAddressRepository.RemoveAndSave(ma, dbContext);
                    asset.AssetMacAddresses.Remove(ma);
                }

                return;
            }

            var existingIntuneMacs = asset.AssetMacAddresses.Where(a => (a.FoundByLastScanTypeBitmask & ScannedBy.Intune) == ScannedBy.Intune).ToList();

            // Each removal is saved at once, before the in-memory list is updated below.
            foreach (var ma in existingIntuneMacs.ToArray())
            {
                macAddressRepository.RemoveAndSave(ma, dbContext);
            }

            foreach (var existingIntuneMac in existingIntuneMacs)
            {
                asset.AssetMacAddresses.Remove(existingIntuneMac);
            }

            // The comparison ignores case, so a MAC already recorded by another scan type in
            // different letter case is not added again.
            var intuneMacExists = asset.AssetMacAddresses.Select(macaddress => macaddress.Mac).ToList().Contains(intuneMac, StringComparer.InvariantCultureIgnoreCase);

            // A zero MAC is never recorded as a new address.
            if (!intuneMacExists && !MacAddressHelper.IsZeroMac(intuneMac))
            {
                asset.AssetMacAddresses.Add(new AssetMacAddress
                {
                    Mac = intuneMac,
                    FoundByLastScanTypeBitmask = ScannedBy.Intune
                });
            }
        }

        /// <summary>
        /// Returns false when the asset, its Intune device row or that row's container is missing.
        /// Otherwise the whole container is rescanned, not just this asset, and the context is
        /// saved after the rescan.
        /// </summary>
        public bool RescanAsset(int assetId)
        {
            Log($"Rescanning: {assetId}");

            using var dbContextManager = new ContextManager(_contextFactory);
            if (_assetRepository.FindById(assetId, dbContextManager.Context) == null)
                return false;

            var device = _deviceRepository.FindByAssetId(assetId, dbContextManager.Context);
            if (device == null)
                return false;

            var container = _intuneContainerRepository.FindById(device.IntuneContainerId, dbContextManager.Context);
            if (container == null)
                return false;

            var success = RescanIntuneContainer(container, dbContextManager.Context);
            dbContextManager.SaveChanges();
            return success;
        }

        /// <summary>
        /// Looks for an SsoGraph credential whose application id matches the container's. The
        /// credentials are sorted by lowercased name first, so when several match, the one that
        /// sorts first is used.
        /// </summary>
        private bool RescanIntuneContainer(IntuneContainer container, IDbContext dbContext)
        {
            Log($"Starting rescan of container: {container.AppId}");

            // Get credential
            if (!Guid.TryParse(container.AppId, out var appId))
            {
                Log($"Cannot rescan. The intune application id isn't a Guid: {container.AppId}");
                return false;
            }

            // A null credential list ends in the no-credential branch below, because of the
            // null-conditional chain.
            var creds = _scanConfig.CredentialManager.GetCredentialsForType(CredentialType.SsoGraph);

            var cred = creds?.Select(c => c.ToSystemCredential()).OrderBy(x => x.Name.ToLowerInvariant()).FirstOrDefault(x => x.IntuneApplicationId == appId);

            if (cred == null)
            {
                Logger.LogSection(LogSection.Intune, LogLevel.Warn, "No credential found for application ID: " + container.AppId);
                return false;
            }

            // Scan
            var scanResult = _intuneScanningAgent.ScanIntuneContainer(cred.Username, cred.IntuneApplicationId ?? Guid.Empty, cred.Password);

            // Saves through the same path as a fresh scan, so the stored container is replaced
            // from this result.
            return SaveIntuneContainer(scanResult, dbContext);
        }

        /// <summary>
        /// Gives a new candidate its first-seen time, an unlocked asset type, the Intune host type,
        /// and a single custom record with state 1 that carries the reported manufacturer, model
        /// and serial number. ManualMAC is set to false.
        /// </summary>
        private static void UpdateAssetWithNewIntuneDevice(IntuneDevice e, Asset asset, DateTime now)
        {
            asset.Firstseen = now;
            asset.AssetTypeLock = false;
            asset.HostType = HostType.Intune;
            asset.AssetCustom = new List<AssetCustom>
            {
                new AssetCustom
                {
                    // The same value 1 that the rescan path logs as the 'new' state.
                    State = 1,
                    Manufacturer = e.Manufacturer,
                    Model = e.Model,
                    Serialnumber = e.SerialNumber,
                    SerialNumberScanned = e.SerialNumber
                }
            };
            asset.ManualMAC = false;
        }

        /// <summary>
        /// Writes to the Intune log section at Debug level unless told otherwise.
        /// </summary>
        private void Log(string message, Exception ex = null, LogLevel logLevel = LogLevel.Debug)
        {
            Logger.LogSection(LogSection.Intune, logLevel, ex, message);
        }

        /// <summary>
        /// Stops scanning by clearing ScanNow on each Intune target assigned to the given server,
        /// then saving once. A server with no targets only saves an unchanged context.
        /// </summary>
        public void Interrupt(string scanServer, IIntuneScanningTargetRepository intuneScanningTargetRepository, IDbContextFactory dbContextFactory)
        {
            Log("Stopping Intune service scan");

            using var dbContext = dbContextFactory.Create();

            var scanningTargets = intuneScanningTargetRepository.GetByServerName(scanServer, dbContext);

            foreach (var target in scanningTargets)
            {
                target.ScanNow = false;
            }

            dbContext.SaveChanges();
        }

        /// <summary>
        /// Returns true when there is no exclusion table, because a null table makes the lookup
        /// null. It also returns true when the table has no entry for the device's asset type.
        /// </summary>
        private bool IsValidOs(IntuneDevice intuneDevice)
        {
            return _scanConfig.TsysAssetTypeExclude?.GetData((int)GetAssetTypeFromintuneDevice(intuneDevice.OperatingSystem, intuneDevice.Model)) == null;
        }

        /// <summary>
        /// The inverse of IsValidOs, but it reads the table directly, so it must only run when the
        /// table is not null.
        /// </summary>
        private bool IsExcludedOS(IntuneDevice intuneDevice)
        {
            return _scanConfig.TsysAssetTypeExclude.GetData((int)GetAssetTypeFromintuneDevice(intuneDevice.OperatingSystem, intuneDevice.Model)) != null;
        }

        private sealed partial class UserIdentity
        {
            /// <summary>
            /// A null domain and user name together record an email with no directory match.
            /// </summary>
            private readonly string _domain;
            private readonly string _userName;

            public UserIdentity(string domain, string userName)
            {
                this._domain = domain;
                this._userName = userName;
            }
        }
    }
}
