/*
 * Turns AirWatch scan results into stored organization groups, devices, users and merged inventory
 * assets. A full scan returns groups from the service agent through ScanTarget, and
 * SaveAirWatchOrganizationGroups then stores them. That save deletes any stored groups with the
 * same Uuids, together with their devices and users. It then drops devices on excluded platforms,
 * finds or creates an Asset for each remaining device, links users to devices and inserts the
 * groups again. RescanAsset loads one asset's device, picks the credential whose URL equals the
 * device's AssetUnique, and asks the agent for that single device.
 * SaveNotExistingOrganizationGroups then replaces the stored device row. All timestamps come from
 * the database clock, not the local clock.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

using Ralvorix.EF.Toolkit;

using PrineMex.Domain;
using PrineMex.Domain.AirWatch;
using PrineMex.Domain.Enums;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IBL.AirWatch;
using PrineMex.IBL.DatabaseCache;
using PrineMex.IDL;
using PrineMex.IDL.AirWatch;
using PrineMex.IDL.ScanningTargets;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;

using PrineMex.Utilities.HttpClient;

namespace PrineMex.BL
{
    /// <summary>
    /// Holds no per-call state beyond the injected collaborators. Each public operation opens its
    /// own ContextManager or context and saves before returning.
    /// </summary>
    [CLSCompliant(false)]
    public class AirWatchManager : IAirWatchManager 
    {
        #region Variables

        /// <summary>
        /// Every collaborator is set once in the constructor and never reassigned.
        /// </summary>
        private readonly IAirWatchServiceAgent _airWatchServiceAgent;
        private readonly IAirWatchOrganizationGroupRepository _airWatchOrganizationGroupRepository;
        private readonly IAirWatchDeviceRepository _airWatchDeviceRepository;
        private readonly IAirWatchUserRepository _airWatchUserRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        /// <summary>
        /// Supplies the AirWatch credentials, the excluded asset types, this server's name and
        /// MAKEACTIVE flag, the service version and the site id used when stamping and merging
        /// assets.
        /// </summary>
        private readonly IScanConfig _scanConfig;
        private readonly IDbContextFactory _dbContextFactory;
        /// <summary>
        /// Gives the database clock. SaveAirWatchOrganizationGroups and
        /// SaveNotExistingOrganizationGroups read it once per call, so every row written in that
        /// call carries the same time.
        /// </summary>
        private readonly IDateTimeService _dateTimeService;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        /// <summary>
        /// Records, after a single-device rescan, that the asset was scanned by AIRWATCH.
        /// </summary>
        private readonly IIndirectScanRepository _indirectScanRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Every dependency is required. A null argument throws ArgumentNullException naming that
        /// parameter, so a wrong registration fails at construction instead of at first use.
        /// </summary>
        public AirWatchManager(
            IAirWatchServiceAgent airWatchServiceAgent,
            IAirWatchOrganizationGroupRepository airWatchOrganizationGroupRepository,
            IAirWatchDeviceRepository airWatchDeviceRepository,
            IAirWatchUserRepository airWatchUserRepository,
            IAssetRepository assetRepository,
            IAssetGroupRepository assetGroupRepository,
            IScanConfig scanConfig,
            IAssetMacAddressRepository assetMacAddressRepository,
            IDbContextFactory dbContextFactory,
            IDateTimeService dateTimeService,
            IIndirectScanRepository indirectScanRepository)
        {
            _airWatchServiceAgent = airWatchServiceAgent ?? throw new ArgumentNullException(nameof(airWatchServiceAgent));
            _airWatchOrganizationGroupRepository = airWatchOrganizationGroupRepository ?? throw new ArgumentNullException(nameof(airWatchOrganizationGroupRepository));
            _airWatchDeviceRepository = airWatchDeviceRepository ?? throw new ArgumentNullException(nameof(airWatchDeviceRepository));
            _airWatchUserRepository = airWatchUserRepository ?? throw new ArgumentNullException(nameof(airWatchUserRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _assetMacAddressRepository = assetMacAddressRepository ?? throw new ArgumentNullException(nameof(assetMacAddressRepository));
            _indirectScanRepository = indirectScanRepository ?? throw new ArgumentNullException(nameof(indirectScanRepository));
        }

        #endregion

        #region Interface implementation

        /// <summary>
        /// Returns true only when the asset exists, has an AirWatch device and a matching
        /// credential, and the save completes. Every exception is logged at CRITICAL and turned
        /// into false rather than propagated.
        /// </summary>
        public bool RescanAsset(int assetId)
        {
            LogSection(
                $"==================== AirWatch rescan Asset {assetId} ====================",
                null,
                LogLevel.DEBUG);

            try
            {
                using (ContextManager contextManager = new ContextManager(_dbContextFactory, null, null, 70))
                {
                    // A missing asset is logged at DEBUG, while a missing device is logged at
                    // INFO. Both return false without touching the database.
                    Asset foundAsset = _assetRepository.FindById(assetId, contextManager.Context);
                    if (foundAsset == null)
                    {
                        LogSection(
                            $"=============================== AirWatch rescan Asset {assetId} : ABORTED - ASSET NOT FOUND ===============================",
                            null,
                            LogLevel.DEBUG);
                        return false;
                    }

                    AirWatchDevice device = _airWatchDeviceRepository.FindByAssetId(assetId, contextManager.Context);
                    if (device == null)
                    {
                        LogSection(
                            $"=============================== AirWatch rescan Asset {assetId} : ABORTED - ASSET HAS NO AIRWATCH DEVICE ===============================",
                            null,
                            LogLevel.INFO,
                            LoggingType.SERVICES);
                        return false;
                    }

                    // Scan saves through the repositories on this same context. The SaveChanges
                    // that follows flushes anything still tracked before the result is returned.
                    bool result = Scan(device, contextManager.Context);
                    contextManager.SaveChanges();

                    return result;
                }
            }
            catch (Exception exception)
            {
                // Unlike SaveAirWatchOrganizationGroups, this path swallows the exception after
                // logging it.
                LogSection(
                    $"=============================== AirWatch rescan Asset {assetId} : ERROR ===============================",
                    exception,
                    LogLevel.CRITICAL,
                    LoggingType.SERVICES);
                return false;
            }
        }

        /// <summary>
        /// Passes null where Scan passes device.DeviceId. Nothing is saved here; the caller
        /// receives the groups and can store them with SaveAirWatchOrganizationGroups.
        /// </summary>
        public List<AirWatchOrganizationGroup> ScanTarget(string base64Key, string serverUrl, string apiKey)
        {
            return _airWatchServiceAgent.Scan(
                base64Key,
                serverUrl,
                apiKey,
                null);
        }

        /// <summary>
        /// Clears ScanNow on every AirWatch scanning target assigned to thisServer and commits all
        /// of them in one SaveChanges. It uses the repository and factory passed in, not the
        /// injected ones, and disposes the context afterwards.
        /// </summary>
        [SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        public void Interrupt(string thisServer, IAirWatchScanningTargetRepository airWatchScanningTargetRepository, IDbContextFactory dbContextFactory)
        {
            LogSection(
                "=============================== AirWatch scan interrupted by user ================================",
                null,
                LogLevel.DEBUG);

            using (IDbContext context = dbContextFactory.Create(109))
            {
                foreach (AirWatchScanningTarget scanningTarget in airWatchScanningTargetRepository.GetByServerName(thisServer, context))
                {
                    scanningTarget.ScanNow = false;
                }

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Delegates directly to the service agent, passing null for its second argument.
        /// </summary>
        public CredentialCheckResult IsValidCredential(SystemCredential credential)
        {
            return _airWatchServiceAgent.IsValidCredential(credential, null);
        }

        /// <summary>
        /// Replaces stored groups rather than updating them. Groups whose Uuids are already stored
        /// are loaded in full, and their devices, users and group rows are removed. The incoming
        /// graph is then inserted. Assets are never deleted here; they are found again and merged
        /// so that inventory history survives. Any exception is logged and rethrown to the caller.
        /// </summary>
        public List<AirWatchOrganizationGroup> SaveAirWatchOrganizationGroups(List<AirWatchOrganizationGroup> organizationGroups, IDbContext context)
        {
            try
            {
                using (ContextManager contextManager = new ContextManager(_dbContextFactory, context, null, 130))
                {
                    DateTime databaseDateTime = _dateTimeService.GetDatabaseDateTime();
                    // An incoming group whose Uuid is not stored simply finds no match and is
                    // inserted as new.
                    List<string> uuIds = organizationGroups.Select(x => x.Uuid).ToList();
                    List<AirWatchOrganizationGroup> savedOrganizationGroups = _airWatchOrganizationGroupRepository.GetAllOrganizationGroupsByUuid(uuIds, FetchType.Full, contextManager.Context);
                    
                    // The stale rows are removed before the insert at 216, so the same Uuid never
                    // exists twice. The loaded objects stay in memory and are still used below for
                    // asset matching.
                    RemoveDevicesUsersAndOrganizationGroups(savedOrganizationGroups);

                    // Defaults to true when the server cache or this server's entry is missing. It
                    // only decides whether a merged AssetCustom.State is overwritten by the
                    // scanned one.
                    bool makeActive = _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;
                    // Devices from the removed groups still carry their Asset, so a device can
                    // find its previous asset by Uuid. Each processed device is appended at 203,
                    // so a later device with the same Uuid in this batch reuses the asset just
                    // saved.
                    List<AirWatchDevice> savedDevices = savedOrganizationGroups.SelectMany(x => x.AirWatchDevices).ToList();

                    foreach (AirWatchOrganizationGroup organizationGroup in organizationGroups)
                    {
                        // Timestamps are applied before the platform filter, so excluded devices
                        // are stamped and then dropped on the next line.
                        SetOrganizationGroupLastChangedAndLastSeen(organizationGroup, databaseDateTime);
                        // Replaces the group's device list with only the devices whose platform
                        // maps to a non-excluded asset type. Because users are linked from this
                        // filtered list at 208, excluded devices end up on no user.
                        organizationGroup.SetAirWatchDevices(GetDevicesFromOrganizationGroup(organizationGroup));
                        foreach (AirWatchDevice device in organizationGroup.AirWatchDevices)
                        {
                            // The factory is always invoked inside GetAssetToMergeWith. The result
                            // is either that new, unsaved asset or a stored asset with the new
                            // values merged in.
                            Asset assetToSave = GetAssetToMergeWith(() => CreateAssetFromAirWatchDevice(device, databaseDateTime), device.Uuid, savedDevices, contextManager.Context, makeActive);
                            SetAssetLastChangedAndLastSeen(assetToSave, databaseDateTime);

                            // An Id above zero means the asset came from the database. Its MAC
                            // list is reduced to the device's single MAC and then updated. Id 0
                            // means a new asset: it is inserted first and then added to asset
                            // group 0.
                            if (assetToSave.Id > 0)
                            {
                                AddMacAddresses(assetToSave, device.MacAddress, context);
                                _assetRepository.UpdateAndSave(assetToSave, contextManager.Context);
                            }
                            else
                            {
                                _assetRepository.AddAndSave(assetToSave, contextManager.Context);
                                AddAssetToManagedAssets(assetToSave, contextManager.Context);
                            }

                            // Copies the saved asset onto the device, so the group insert at 216
                            // links each device row to its asset.
                            device.SetAssetProperties(assetToSave);
                            savedDevices.Add(device);
                        }
                    }

                    List<AirWatchUser> users = organizationGroups.SelectMany(x => x.AirWatchUsers).ToList();
                    List<AirWatchDevice> devices = organizationGroups.SelectMany(x => x.AirWatchDevices).ToList();

                    foreach (AirWatchUser user in users)
                    {
                        // A device belongs to a user when the AirWatch ids match, or when its
                        // login equals the user's SamAccountName within the same group Uuid. For
                        // example, a device with UserAirWatchId 5, login jdoe and group g1 matches
                        // a user with AirWatchId 9, SamAccountName jdoe and GroupGroupUuid g1.
                        // Devices matching no user stay unlinked, and a device can match several
                        // users.
                        List<AirWatchDevice> devicesForUser = devices.Where(x => x.UserAirWatchId == user.AirWatchId || (x.UserLogin == user.SamAccountName && x.UserGroupUuid == user.GroupGroupUuid)).ToList();
                        user.SetAirWatchDevices(devicesForUser);
                    }

                    // Inserts groups, devices and users as one graph. The returned list holds the
                    // same instances that were passed in.
                    _airWatchOrganizationGroupRepository.AddRangeAndSave(organizationGroups, contextManager.Context);
                    contextManager.SaveChanges();
                }

                return organizationGroups;
            }
            catch (Exception exception)
            {
                LogSection(
                    $"==================== ERROR while SAVING AIRWATCH SCAN RESULT ====================",
                    exception,
                    LogLevel.CRITICAL,
                    LoggingType.SERVICES);
                throw;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Keeps only devices for which IsCorrectPlatform holds, in their original order.
        /// </summary>
        private List<AirWatchDevice> GetDevicesFromOrganizationGroup(AirWatchOrganizationGroup organizationGroup)
        {
            return organizationGroup.AirWatchDevices
                .Where(IsCorrectPlatform)
                .ToList();
        }

        /// <summary>
        /// Maps the platform name to an AssetTypes value and looks its integer up in the exclusion
        /// cache; any entry excludes the device. For example, Apple iPad maps to IPad, so an entry
        /// for IPad drops every iPad. Unrecognised platforms map to PC, so excluding PC drops them
        /// too.
        /// </summary>
        private bool IsExcludedPlatform(AirWatchDevice device)
        {
            AssetTypes assetTypes = GetAssetType(device.Platform);

            return _scanConfig.TsysAssetTypeExclude.GetData((int)assetTypes) != null;
        }

        /// <summary>
        /// Stores the result of a single-device rescan. Only the first group and its first device
        /// are used. The group is inserted only if its Uuid is new, and the stored device row is
        /// replaced by the scanned one. An empty result makes First throw; that exception is
        /// logged, rethrown and finally caught by RescanAsset.
        /// </summary>
        private bool SaveNotExistingOrganizationGroups(ICollection<AirWatchOrganizationGroup> organizationGroups, IDbContext context)
        {
            try
            {
                using (ContextManager contextManager = new ContextManager(_dbContextFactory, context, null, 213))
                {
                    AirWatchOrganizationGroup airWatchOrganizationGroup = organizationGroups.First(x => x.Uuid == x.Uuid);
                    AirWatchOrganizationGroup savedOrganizationGroup = _airWatchOrganizationGroupRepository.FirstOrDefault(x => x.Uuid == airWatchOrganizationGroup.Uuid, contextManager.Context);
                    DateTime databaseDateTime = _dateTimeService.GetDatabaseDateTime();
                    // A group that already exists is not updated; only its Id is used at 289.
                    if (savedOrganizationGroup == null)
                    {
                        SetOrganizationGroupLastChangedAndLastSeen(airWatchOrganizationGroup,databaseDateTime);
                        savedOrganizationGroup = _airWatchOrganizationGroupRepository.AddAndSave(airWatchOrganizationGroup, contextManager.Context);
                    }


                    AirWatchDevice senderAirWatchDevice = airWatchOrganizationGroup.AirWatchDevices.First();
                    AirWatchDevice savedDevice = _airWatchDeviceRepository.FindByUuid(senderAirWatchDevice.Uuid, FetchType.Full, contextManager.Context);
                    // The asset is resolved only when the scanned device carries none. The stored
                    // device is the sole candidate for the Uuid match, after which AssetUnique and
                    // MAC lookups follow.
                    if (senderAirWatchDevice.Asset == null)
                    {
                        bool makeActive = _scanConfig.TsysAsServersCache?.ThisServer?.MAKEACTIVE ?? true;

                        Asset asset = GetAssetToMergeWith(() => CreateAssetFromAirWatchDevice(senderAirWatchDevice, databaseDateTime), senderAirWatchDevice.Uuid, new[] { savedDevice }, contextManager.Context,makeActive);
                        senderAirWatchDevice.SetAsset(asset);
                    }

                    SetAssetLastChangedAndLastSeen(senderAirWatchDevice.Asset, databaseDateTime);

                    // Same rule as in the full save. A stored asset gets its MAC list reconciled
                    // and is updated, while a new asset is inserted and then added to group 0.
                    if (senderAirWatchDevice.Asset.Id > 0)
                    {
                        AddMacAddresses(senderAirWatchDevice.Asset, senderAirWatchDevice.MacAddress, context);
                        _assetRepository.UpdateAndSave(senderAirWatchDevice.Asset, contextManager.Context);
                    }
                    else
                    {
                        _assetRepository.AddAndSave(senderAirWatchDevice.Asset, contextManager.Context);
                        AddAssetToManagedAssets(senderAirWatchDevice.Asset, contextManager.Context);
                    }

                    // The replacement device keeps the stored device's user link and points at the
                    // group row found or inserted above.
                    senderAirWatchDevice.SetAirWatchUserId(savedDevice.AirWatchUserId);
                    senderAirWatchDevice.SetAirWatchOrganizationGroupId(savedOrganizationGroup.Id);
                    senderAirWatchDevice.SetLastChanged(databaseDateTime);
                    senderAirWatchDevice.AirWatchApplications.ForEach(x => x.SetLastChanged(databaseDateTime));
                    senderAirWatchDevice.Asset?.AssetCustom?.ForEach(x => x.SetLastChanged(databaseDateTime));

                    // The stored device is removed before the scanned one is added, so two rows
                    // with the same Uuid never coexist.
                    _airWatchDeviceRepository.RemoveAndSave(savedDevice, contextManager.Context);
                    _airWatchDeviceRepository.AddAndSave(senderAirWatchDevice, contextManager.Context);

                    contextManager.SaveChanges();

                    // Runs after SaveChanges, so the asset Id is final when the indirect-scan
                    // record is written with the same database time.
                    _indirectScanRepository.AddOrUpdateAndSave(senderAirWatchDevice.Asset.Id, ScannedBy.AIRWATCH, contextManager.Context, databaseDateTime);
                }

                return true;
            }
            catch (Exception exception)
            {
                LogSection(
                    $"==================== ERROR while SAVING AIRWATCH SCAN RESULT ====================",
                    exception,
                    LogLevel.CRITICAL,
                    LoggingType.SERVICES);
                throw;
            }
        }

        /// <summary>
        /// device.Asset must be loaded, because the log messages read its name.
        /// </summary>
        private bool Scan(AirWatchDevice device, IDbContext context)
        {
            LogSection(
                $"=============================== AIRWATCH RESCAN : Asset {device.Asset.AssetName} (Asset ID {device.AssetId}) : STARTED ===============================",
                null,
                LogLevel.DEBUG);

            // Picks the first AirWatch credential whose URL exactly equals the device's
            // AssetUnique. If none matches, nothing is scanned.
            SystemCredential credential = _scanConfig.CredentialManager.GetCredentialsForType(CredentialType.AirWatch)
                .Select(x => (SystemCredential)x)
                .FirstOrDefault(x => x.URL == device.AssetUnique);

            if (credential == null)
            {
                LogSection(
                    $"=============================== AirWatch rescan Asset {device.Asset.AssetName} (Asset ID {device.AssetId}) : ABORTED - ASSET HAS NO MATCHING AIRWATCH CREDENTIAL ===============================",
                    null,
                    LogLevel.WARN,
                    LoggingType.SERVICES);
                return false;
            }

            // Builds the Base64 value of username:password in UTF-8. For example, user u with
            // password p gives Base64 of u:p, which is dTpw.
            string base64Key = Convert.ToBase64String(Encoding.UTF8.GetBytes(credential.Username + ":" + credential.Password));
            List<AirWatchOrganizationGroup> organizationGroups = _airWatchServiceAgent.Scan(
                base64Key,
                credential.ApiURL,
                credential.ApiKey,
                device.DeviceId);

            return SaveNotExistingOrganizationGroups(organizationGroups, context);
        }

        /// <summary>
        /// Does nothing for an empty collection. The ids are collected before any removal, and then
        /// devices, users and finally the groups that own them are removed.
        /// </summary>
        private void RemoveDevicesUsersAndOrganizationGroups(ICollection<AirWatchOrganizationGroup> organizationGroups)
        {
            if (organizationGroups.Any())
            {
                List<int> deletedOrganizationGroupIds = organizationGroups.Select(x => x.Id).ToList();
                List<int> deletedDeviceIds = organizationGroups.SelectMany(x => x.AirWatchDevices).Select(x => x.Id).ToList();
                List<int> deletedUserIds = organizationGroups.SelectMany(x => x.AirWatchUsers).Select(x => x.Id).ToList();

                _airWatchDeviceRepository.RemoveBy(x => deletedDeviceIds.Contains(x.Id));

                _airWatchUserRepository.RemoveBy(x => deletedUserIds.Contains(x.Id));

                _airWatchOrganizationGroupRepository.RemoveBy(x => deletedOrganizationGroupIds.Contains(x.Id));
            }
        }

        /// <summary>
        /// Ors in the AIRWATCH flag, so flags set by other scanners are kept. A HostType that is
        /// null, Unknown or HX becomes Standard.
        /// </summary>
        private void SetAssetLastChangedAndLastSeen(Asset asset, DateTime databaseDateTime)
        {
            asset.LastSaved = databaseDateTime;
            asset.LastChanged = databaseDateTime;
            asset.Scanserver = _scanConfig.ThisServer;
            asset.ServiceVersion = _scanConfig.ServiceVersion;
            asset.ScannedBy = asset.ScannedBy | ScannedBy.AIRWATCH;

            if (asset.HostType is null or HostType.Unknown or HostType.HX)
            {
                asset.HostType = HostType.Standard;
            }

            // SiteID changes only when the configured site id parses as a decimal. For example, 12
            // sets 12, while an empty value leaves the stored SiteID as it was.
            if (decimal.TryParse(_scanConfig.SiteId, out decimal siteId))
            {
                asset.SiteID = siteId;
            }
        }

        /// <summary>
        /// Loads asset group 0, appends the asset and saves the group, so the asset must already be
        /// inserted.
        /// </summary>
        private void AddAssetToManagedAssets(Asset asset, IDbContext context)
        {
            AssetGroup managedAssets = _assetGroupRepository.GetAssetGroupById(0, context);
            managedAssets.Assets.Add(asset);
            _assetGroupRepository.UpdateAndSave(managedAssets, context);
        }

        /// <summary>
        /// Stamps the group, its devices and their applications, its users and the users' devices
        /// with one time. Null device or user lists are skipped.
        /// </summary>
        private void SetOrganizationGroupLastChangedAndLastSeen(AirWatchOrganizationGroup organizationGroup, DateTime dbUtcDateTime)
        {
            organizationGroup.SetLastChanged(dbUtcDateTime);
            organizationGroup.AirWatchDevices?.ForEach(x => x.SetLastChanged(dbUtcDateTime));
            organizationGroup.AirWatchDevices?.SelectMany(x => x.AirWatchApplications).ForEach(x => x.SetLastChanged(dbUtcDateTime));
            organizationGroup.AirWatchUsers?.ForEach(x => x.SetLastChanged(dbUtcDateTime));
            organizationGroup.AirWatchUsers?.SelectMany(x => x.AirWatchDevices)?.ForEach(x => x.SetLastChanged(dbUtcDateTime));
        }

        /// <summary>
        /// Looks for a stored asset in three steps: a saved device with the same Uuid, then an
        /// asset with the same AssetUnique, then an asset with the same MAC that passes the Uuid
        /// check. If none is found, the new unsaved asset (Id 0) is returned. Otherwise the new
        /// values are merged into the stored asset, and that asset is returned.
        /// </summary>
        private Asset GetAssetToMergeWith(Func<Asset> getAsset, string uuid, ICollection<AirWatchDevice> savedDevices, IDbContext context, bool makeActive)
        {
            Asset senderAsset = getAsset();

            Asset savedAsset = savedDevices
                .Where(x => x.Uuid == uuid)
                .Select(x => x.Asset)
                .FirstOrDefault();

            if (savedAsset == null)
            {
                savedAsset = _assetRepository.GetAssetByAssetUnique(senderAsset.AssetUnique, context);
            }

            if (savedAsset == null)
            {
                savedAsset = _assetRepository.GetAssetByMacAddress(senderAsset.Mac, context);
                savedAsset = GetAssetWithMatchingSerialNumber(savedAsset, uuid, savedDevices);
            }

            if (savedAsset == null)
            {
                LogSection($"ERROR : Asset {senderAsset.AssetUnique} should have an asset with a matching mac address, but we could not find it", null, LogLevel.DEBUG);
                return senderAsset;
            }

            MergeAssetsBasedOnScanSettings(savedAsset, senderAsset, makeActive);
            return savedAsset;
        }

        /// <summary>
        /// Accepts a MAC match only when no saved device points at that asset, or when the one that
        /// does has the sender's Uuid, compared case-insensitively. For example, if asset 7 is held
        /// by a device with Uuid A, sender Uuid a is accepted and asset 7 gets AssetUnique a.
        /// Sender B is rejected, so a new asset is created. Every saved device must have a non-null
        /// Asset.
        /// </summary>
        private static Asset GetAssetWithMatchingSerialNumber(Asset savedAsset, string senderAssetUuid, ICollection<AirWatchDevice> savedDevices)
        {
            if (savedAsset == null)
            {
                return null;
            }

            string assetUnique = savedDevices
                .Where(x => x.Asset.Id == savedAsset.Id)
                .Select(x => x.Uuid)
                .FirstOrDefault();

            if (!assetUnique.HasValue() || assetUnique.CaseInsensitiveEquals(senderAssetUuid))
            {
                savedAsset.AssetUnique = senderAssetUuid;
            }
            else
            {
                savedAsset = null;
            }

            return savedAsset;
        }

        /// <summary>
        /// Compares whole platform names case-insensitively. Any name not listed falls through to
        /// PC.
        /// </summary>
        private static AssetTypes GetAssetType(string platformName)
        {
            if (platformName.CaseInsensitiveEquals("Apple iPad"))
            {
                return AssetTypes.IPad;
            }

            if (platformName.CaseInsensitiveEquals("Apple iPhone"))
            {
                return AssetTypes.MOBILE_PHONE;
            }

            if (platformName.CaseInsensitiveEquals("Apple iPod"))
            {
                return AssetTypes.IPOD;
            }

            if (
                platformName.CaseInsensitiveEquals("Apple Mac Desktop") ||
                platformName.CaseInsensitiveEquals("Apple Mac Laptop") ||
                platformName.CaseInsensitiveEquals("WinMo")
                )
            {
                return AssetTypes.WINDOWS_WORKSTATION;
            }

            if (
                platformName.CaseInsensitiveEquals("Google Android Tablet") ||
                platformName.CaseInsensitiveEquals("Rugged Android")
                )
            {
                return AssetTypes.ANDROID_PDA;
            }

            return AssetTypes.PC;
        }

        /// <summary>
        /// Builds the key from the device MAC and Uuid, with every other part empty. The format
        /// itself comes from Asset.CreateAssetUnique.
        /// </summary>
        private static string CreateAssetUnique(AirWatchDevice device)
        {
            return Asset.CreateAssetUnique(AssetTypes.UNKNOWN, null, null, device.MacAddress, string.Empty, string.Empty, string.Empty, device.Uuid, string.Empty, HostType.Standard);
        }

        /// <summary>
        /// Produces an unsaved asset with no IP address and one AssetCustom and one MAC row taken
        /// from the device. When the friendly name is empty, the name falls back to the Uuid, so
        /// Uuid x1 gives Device (AirWatch-x1).
        /// </summary>
        private static Asset CreateAssetFromAirWatchDevice(AirWatchDevice device, DateTime databaseDateTime)
        {
            return new Asset
            {
                ManualMAC = false,
                AssetTypeLock = false,
                IPAddress = string.Empty,
                IPNumeric = null,
                LocationID = -1,
                Firstseen = databaseDateTime,
                HostType = HostType.Standard,
                Mac = device.MacAddress,
                Version = device.OsVersion,
                Assettype = GetAssetType(device.Platform),
                AssetUnique = CreateAssetUnique(device),
                AssetCustom = new List<AssetCustom>
                {
                    new AssetCustom
                    {
                        State = 1,
                        Model = device.Model,
                        Serialnumber = device.SerialNumber,
                        SerialNumberScanned = device.SerialNumber,
                        Manufacturer = "Apple Inc."
                    }
                },
                AssetMacAddresses = new List<AssetMacAddress>
                {
                    new AssetMacAddress
                    {
                        Mac = device.MacAddress
                    }
                },
                AssetName = device.DeviceFriendlyName.HasValue() ? device.DeviceFriendlyName : $"Device (AirWatch-{device.Uuid})"
            };
        }

        /// <summary>
        /// Copies scanned values into the stored asset. Fields whose lock flag is set are passed to
        /// GetValueToAssign, which decides whether the stored value stays.
        /// </summary>
        private void MergeAssetsBasedOnScanSettings(Asset savedAsset, Asset senderAsset, bool makeActive)
        {
            // Only the exact text True, as in bool.TrueString, enables the setting; true or a
            // missing key leave it off.
            bool setToDefaultName = (ConfigurationManager.AppSettings["AirWatch.AssetName.SetToDefault"] ?? string.Empty) == bool.TrueString;
            // Since && binds tighter than ||, the sender's IP is taken either when the sender has
            // an IP and the stored IP is empty or the setting is on, or when the stored IP is
            // public and the sender's is private.
            if ((!savedAsset.IPAddress.HasValue() || setToDefaultName) && senderAsset.IPAddress.HasValue() || savedAsset.IPAddress.IsPublicIp() && senderAsset.IPAddress.IsPrivateIp())
            {
                savedAsset.IPAddress = senderAsset.IPAddress;
                savedAsset.IPNumeric = senderAsset.IPNumeric;
            }

            if (savedAsset.HostType is null or HostType.Unknown)
            {
                savedAsset.HostType = senderAsset.HostType;
            }

            savedAsset.Domain = savedAsset.Domain.GetValueToAssign(senderAsset.Domain, false);
            savedAsset.AssetName = savedAsset.AssetName.GetValueToAssign(senderAsset.AssetName, savedAsset.AssetNameLock);
            savedAsset.Assettype = savedAsset.Assettype.GetValueToAssign(senderAsset.Assettype, savedAsset.AssetTypeLock);
            savedAsset.SiteID = savedAsset.SiteID.GetValueToAssign(senderAsset.SiteID, false, true);
            savedAsset.Mac = savedAsset.Mac.GetValueToAssign(senderAsset.Mac, false, true);
            savedAsset.Description = savedAsset.Description.GetValueToAssign(senderAsset.Description, savedAsset.Descriptionlock, true);
            savedAsset.OScode = savedAsset.OScode.GetValueToAssign(senderAsset.OScode, false, true);
            savedAsset.Version = savedAsset.Version.GetValueToAssign(senderAsset.Version, false, true);
            savedAsset.Memory = savedAsset.Memory.GetValueToAssign(senderAsset.Memory, false, true);
            // Both lists are created if null before the sender's operating systems are appended.
            // Nothing is removed or de-duplicated.
            savedAsset.Operatingsystems = savedAsset.Operatingsystems ?? new List<Domain.OperatingSystem>();
            senderAsset.Operatingsystems = senderAsset.Operatingsystems ?? new List<Domain.OperatingSystem>();
            savedAsset.Operatingsystems.AddRange(senderAsset.Operatingsystems);

            MergeAssetCustom(savedAsset, senderAsset, makeActive);
        }

        /// <summary>
        /// Merges only the first AssetCustom of each asset; if either is missing, nothing changes.
        /// Lastchanged comes from a fresh database-time read, not the batch timestamp.
        /// </summary>
        private void MergeAssetCustom(Asset savedAsset, Asset senderAsset, bool makeActive)
        {
            AssetCustom savedCusom = savedAsset.AssetCustom?.FirstOrDefault();
            AssetCustom senderCustom = senderAsset.AssetCustom?.FirstOrDefault();

            if (savedCusom == null || senderCustom == null)
            {
                return;
            }

            savedCusom.Manufacturer = savedCusom.Manufacturer.GetValueToAssign(senderCustom.Manufacturer, savedCusom.ManufacturerLock);
            savedCusom.SystemSku = savedCusom.SystemSku.GetValueToAssign(senderCustom.SystemSku, savedCusom.LockSystemSku);
            savedCusom.PurchaseDate = savedCusom.PurchaseDate.GetValueToAssign(senderCustom.PurchaseDate, savedCusom.PurchaseDateLock);
            savedCusom.Warrantydate = savedCusom.Warrantydate.GetValueToAssign(senderCustom.Warrantydate, savedCusom.WarrantyDateLock);
            savedCusom.Contact = savedCusom.Contact.GetValueToAssign(senderCustom.Contact, savedCusom.ContactLock);
            savedCusom.Model = savedCusom.Model.GetValueToAssign(senderCustom.Model, savedCusom.ModelLock);
            savedCusom.Serialnumber = savedCusom.Serialnumber.GetValueToAssign(senderCustom.Serialnumber, savedCusom.SerialnumberLock);
            savedCusom.Location = savedCusom.Location.GetValueToAssign(senderCustom.Location, savedCusom.LocationLock);
            savedCusom.Lastchanged = _dateTimeService.GetDatabaseDateTime();
            // State is overwritten only when this server's MAKEACTIVE allows it, or when that
            // setting is absent.
            if (makeActive)
            {
                savedCusom.State = senderCustom.State;
            }

            // SerialNumberScanned is refreshed only when the scan produced a serial number, so an
            // empty scan keeps the last known value.
            if (senderCustom.Serialnumber.HasValue())
            {
                savedCusom.SerialNumberScanned = senderCustom.Serialnumber;
            }
        }

        private void AddMacAddresses(Asset asset, string macAddress, IDbContext context)
        {
            AddMacAddresses(asset, new List<string> { macAddress }, context);
        }

        /// <summary>
        /// Removes stored MACs that are not current and then adds the missing ones. For example,
        /// stored A and B with current B leaves only B. Current C removes A and B and adds C.
        /// </summary>
        private void AddMacAddresses(Asset asset, List<string> macAddresses, IDbContext context)
        {
            RemoveSavedMacAndAddCurrent(asset, macAddresses, context);
            AddNewMacAddresses(asset, macAddresses);
        }

        private void RemoveSavedMacAndAddCurrent(Asset asset, List<string> macAddresses, IDbContext context)
        {
            // The ToList snapshot is needed because the loop removes items from the same
            // collection. Each removed row is deleted from the database immediately.
            foreach (AssetMacAddress assetMacAddress in asset.AssetMacAddresses.Where(x => macAddresses.All(current => current != x.Mac)).ToList())
            {
                _assetMacAddressRepository.RemoveAndSave(assetMacAddress, context);
                asset.AssetMacAddresses.Remove(assetMacAddress);
            }
        }

        private static void AddNewMacAddresses(Asset asset, IEnumerable<string> macAddresses)
        {
            List<string> savedMacAddresses = asset.AssetMacAddresses.Select(x => x.Mac).ToList();

            // Compares against a snapshot of the stored MACs, so only values not yet present are
            // added. Duplicates inside macAddresses would each be added.
            var macsToAdd = macAddresses
                .Where(x => !savedMacAddresses.Contains(x))
                .Select(x => new AssetMacAddress
                {
                    Mac = x
                });

            asset.AssetMacAddresses.AddRange(macsToAdd);
        }

        /// <summary>
        /// Writes every message under the AIRWATCH section, with SERVICES as the default logging
        /// type.
        /// </summary>
        private static void LogSection(string message, Exception exception, LogLevel logLevel, LoggingType loggingType = LoggingType.SERVICES)
        {
            Logger.LogSection(PrineMex.Logging.LogSection.AIRWATCH, logLevel, exception, message, loggingType);
        }

        /// <summary>
        /// The negation lets IsExcludedPlatform serve directly as the Where predicate in
        /// GetDevicesFromOrganizationGroup.
        /// </summary>
        private bool IsCorrectPlatform(AirWatchDevice device)
        {
            return !IsExcludedPlatform(device);
        }

        #endregion
    }
}
