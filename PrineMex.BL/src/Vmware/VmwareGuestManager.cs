/*
 * Matches a scanned VMware guest to an existing asset record or creates one, then refreshes that
 * asset's unique key, IP, domain, name, custom fields and MAC addresses from the guest and saves
 * it with an indirect-scan entry. CreateOrUpdateVmAssetData drives the process: it looks the asset
 * up by MAC, UUID, VM name and IP in turn, then stops early for excluded guests and for guests the
 * echo group manager reports as exclusive. Otherwise it reshapes the asset key, copies guest data
 * into the asset, syncs MAC rows and saves. The private helpers mutate the VirtualMachine and its
 * Asset in place, so the order of those calls matters. TranslateToolsFields separately turns
 * VMware Tools status text into byte codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.vCenter;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.IpAddresses;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.Vmware
{
    /// <summary>
    /// Holds only injected collaborators and static lookup tables, so one instance can process many
    /// guests in turn; each call works on the VirtualMachine and IDbContext it is given.
    /// </summary>
    public class VmwareGuestManager : IVmwareGuestManager
    {
        private readonly IScanConfig _scanConfig;
        private readonly IAssetMacAddressRepository _assetMacAddressRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IIndirectScanRepository _indirectScanRepository;
        private readonly IAssetCustomRepository _assetCustomRepository;
        private readonly IEchoGroupManager _echoGroupManager;

        public VmwareGuestManager(IScanConfig scanConfig, IAssetMacAddressRepository assetMacAddressRepository,
            IAssetRepository assetRepository, IIndirectScanRepository indirectScanRepository,
            IAssetCustomRepository assetCustomRepository, IEchoGroupManager echoGroupManager)
        {
            _scanConfig = scanConfig;
            _assetMacAddressRepository = assetMacAddressRepository;
            _assetRepository = assetRepository;
            _indirectScanRepository = indirectScanRepository;
            _assetCustomRepository = assetCustomRepository;
            _echoGroupManager = echoGroupManager;
        }

        /// <summary>
        /// Maps lower-cased tools running status text to stored byte codes; TranslateToolsFields
        /// lowercases its input before lookup, so keys must stay lower case.
        /// </summary>
        private static readonly Dictionary<string, byte> toolsRunningStatus = new()
        {
            {"guesttoolsnotrunning", 2},
            {"guesttoolsrunning", 1},
            {"guesttoolsunmanaged", 3}
        };

        /// <summary>
        /// Maps lower-cased tools version status text to byte codes 1 to 9. Text missing from the
        /// table is stored as 0.
        /// </summary>
        private static readonly Dictionary<string, byte> toolsVersionStatus = new()
        {
            {"guesttoolsblacklisted", 1},
            {"guesttoolscurrent", 2},
            {"guesttoolsneedupgrade", 3},
            {"guesttoolsnotinstalled", 4},
            {"guesttoolssupportedmanaged", 5},
            {"guesttoolssupportednew", 6},
            {"guesttoolssupportedold", 7},
            {"guesttoolstoocold", 8},
            {"guesttoolstoonew", 9}
        };

        /// <summary>
        /// Maps lower-cased overall tools status text to byte codes 1 to 4, with 0 for unknown or
        /// empty text.
        /// </summary>
        private static readonly Dictionary<string, byte> toolsStatus = new()
        {
            {"toolsnotinstalled", 1},
            {"toolsnotrunning", 2},
            {"toolsok", 3},
            {"toolsoutofdate", 4}
        };

        /// <summary>
        /// The VM is left pointing at its asset through vm.Asset and vm.AssetId. When the guest is
        /// excluded, nothing is saved. When it is exclusive, only an indirect-scan row may be
        /// written. scannedBy is OR-ed into the asset's ScannedBy flags, so earlier scanners stay
        /// recorded.
        /// </summary>
        public void CreateOrUpdateVmAssetData(VirtualMachine vm, Esxi esxi, DateTime currentDbDateTime,
            AssetGroup assetGroup, IDbContext context, ScannedBy scannedBy = ScannedBy.Vmware)
        {
            #region find or create Asset

            var isNewAsset = false;

            // The host name is preferred for the label used in log messages, with the VM config
            // name as the fallback when no host name was reported.
            var assetIpAddress = string.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;
            var macAddress = vm.GetMacAddress;

            var isAssetMerged = false;

            // First lookup pass, by MAC-based key, by MAC row, then by UUID. The name and IP
            // passes below run only when this finds nothing.
            var asset = FindAssetByUniquesAndMac(macAddress, vm.Uuid, context);

            if (asset == null)
            {
                // A match by VM name or IP marks the asset as merged, so its unique key is later
                // rewritten to the guest's MAC or UUID.
                var oldAsset = _assetRepository.GetAssetByName(vm.ConfigName, context);
                if (oldAsset != null)
                {
                    vm.AssetId = oldAsset.Id;
                    asset = oldAsset;

                    LogVmwareScanInfo(
                        $"Found asset by vm name: updating vm name from {asset.AssetUnique} to {assetIpAddress}.");

                    isAssetMerged = true;
                }
                else
                {
                    // IP-keyed assets store their unique as the IP followed by
                    // Constants.Unique.IP, so the same suffix is appended for the lookup.
                    var assetByIp = _assetRepository.GetAssetByAssetUnique(vm.GetIpAddress + Constants.Unique.IP,
                        context, disableTracking: false);
                    if (assetByIp != null)
                    {
                        vm.AssetId = assetByIp.Id;
                        asset = assetByIp;

                        LogVmwareScanInfo(
                            $"Found asset by vm IP: updating vm name from {asset.AssetUnique} to {assetIpAddress}.");

                        isAssetMerged = true;
                    }
                    else
                    {
                        LogVmwareScanInfo($"Creating new asset for guest virtual machine {assetIpAddress}.");

                        asset = CreateAsset(vm, currentDbDateTime);

                        vm.AssetType = AssetTypes.VmwareGuest;
                        
                        // A VM without a UUID gets one: the new asset's unique key is reused when
                        // it parses as a GUID, and a fresh GUID is generated otherwise.
                        if (string.IsNullOrWhiteSpace(vm.Uuid))
                        {
                            vm.Uuid = Guid.TryParse(asset.AssetUnique, out var result) ? result.ToString() : Guid.NewGuid().ToString();
                        }
                    }
                }
            }
            else
            {
                vm.AssetId = asset.Id;
                // This flag is set only on the branch where the first lookup pass found an asset,
                // and it routes that asset to UpdateAssetUniqueForTargetUuid below.
                isNewAsset = true;
            }

            #endregion

            // An Id of 0 means the ESXi host has no stored record yet, so HostId is left
            // unchanged.
            if (esxi.Id != 0)
            {
                vm.HostId = esxi.Id;
            }

            asset.ScannedBy |= scannedBy;

            vm.Asset = asset;

            // Exclusion is checked before any key rewrite or save, so excluded guests leave the
            // database untouched.
            vm.IsExcluded = _scanConfig.AssetIsExcluded(vm.Asset);

            if (vm.IsExcluded)
            {
                LogVmwareScanInfo(
                    $"Asset {assetIpAddress} will not be scanned because it is excluded.");

                return;
            }

            // The out values supply the asset id found in the other scan and a GUID string used
            // only in log text.
            vm.IsDalteLorExclusive = _echoGroupManager.IsExclusiveToDalteLor(vm.Asset.AssetUnique, vm.GetIpAddress,
                macAddress, context, out var assetId, out var assetInDalteLorScanId);

            if (vm.IsDalteLorExclusive)
            {
                HandleDalteLorExcusiveAsset(vm, assetInDalteLorScanId, currentDbDateTime, context, scannedBy,
                    assetIpAddress, assetId);

                return;
            }

            if (isAssetMerged)
            {
                UpdateNonPrimaryAssetUnique(asset, macAddress, vm.Uuid, assetIpAddress);
            }

            if (isNewAsset)
            {
                UpdateAssetUniqueForTargetUuid(asset, macAddress, vm.Uuid);
            }

            LogVmwareScanInfo($"Updating or creating asset information for asset {assetIpAddress}.");

            UpdateAssetFromVm(vm, currentDbDateTime);

            // An asset that is still unsaved (Id 0) is attached to the scan's asset group, so the
            // save below stores the group membership too.
            if (vm.Asset.Id == 0)
            {
                assetGroup.Assets.Add(vm.Asset);
            }

            LogVmwareScanInfo($"Updating MAC addresses of asset {assetIpAddress}.");
            UpdateVmMacAddresses(vm, context);

            LogVmwareScanInfo($"Finished update of MAC addresses of asset {assetIpAddress}.");

            // The asset id is copied onto the VM after this save. The indirect-scan row and the
            // custom state update that follow both use vm.Asset.Id.
            _assetRepository.AddOrUpdateAndSave(vm.Asset, context);

            vm.AssetId = vm.Asset.Id;

            _indirectScanRepository.AddOrUpdateAndSave(vm.Asset.Id, ScannedBy.Vmware, context, currentDbDateTime);

            if (_scanConfig.MakeActiveIndirect(ScannedBy.Vmware))
            {
                // An asset with no custom record is treated as state 0 when asking the scan config
                // whether a rescan may change its state.
                var assetCustomState = vm.Asset.AssetCustom.FirstOrDefault()?.State ?? 0;

                if (_scanConfig.CanChangeStateOnRescan(assetCustomState))
                {
                    Log("Updating asset custom state to Active.");

                    _assetCustomRepository.SetAssetCustomState(vm.Asset.Id, AssetCustomStateEnum.Active, context);
                }
            }
        }

        /// <summary>
        /// For an exclusive guest, only an indirect-scan row is recorded against the asset id that
        /// is already known. If the VM has no id, the id from the other scan is used. An unsaved
        /// asset is detached from the VM so that it is never persisted. When no id is left at all,
        /// the guest is logged and skipped.
        /// </summary>
        private void HandleDalteLorExcusiveAsset(VirtualMachine vm, int? assetInDalteLorScanId, DateTime currentDbDateTime,
            IDbContext context, ScannedBy scannedBy, string assetIpAddress, string assetGuid)
        {
            if (vm.AssetId == 0 && assetInDalteLorScanId.HasValue)
            {
                vm.AssetId = assetInDalteLorScanId.Value;
            }

            if (vm.Asset.Id == 0)
            {
                vm.Asset = null;
            }

            if (vm.AssetId == 0)
            {
                LogVmwareScanInfo(
                    $"Asset {assetIpAddress} {assetGuid} will not be scanned because it is registered under an DalteLor provisioned virtual machine.");
                return;
            }

            LogVmwareScanInfo(
                $"Asset {assetIpAddress} {assetGuid} will be scanned with low priority because it is registered under a currently active DalteLor provisioned virtual machine.");

            _indirectScanRepository.AddOrUpdateAndSave(vm.AssetId, scannedBy, context, currentDbDateTime);
        }

        #region Changes on existing models

        /// <summary>
        /// Deletes MAC rows flagged RemovedByVmware from the database and from the asset's list. It
        /// then adds the guest's non-VMware-scanned MACs that the asset lacks by Id and that no
        /// other asset uses. Finally it stamps last-seen for every non-empty network device MAC.
        /// The in-use list is built once, before the loop, from all of the guest's MACs.
        /// </summary>
        public void UpdateVmMacAddresses(VirtualMachine guest, IDbContext dbContext)
        {
            var removedMacs = guest.Asset.AssetMacAddresses.Where(m => m.RemovedByVmware).ToList();
            _assetMacAddressRepository.RemoveAndSaveMultiple(removedMacs, dbContext);

            guest.Asset.AssetMacAddresses.RemoveAll(m => m.RemovedByVmware);

            var assetsWithMacsInuse =
                _assetMacAddressRepository.FilterOnMacsInUse(guest.AssetMacAddresses.Select(m => m.Mac).ToArray(),
                    dbContext).ToList();

            foreach (var mac in guest.AssetMacAddresses.Where(m => m.Scannedby != Constants.Vmware))
            {
                if (guest.Asset.AssetMacAddresses.All(m => m.Id != mac.Id)
                    && !assetsWithMacsInuse.Any(m => m.Equals(mac.Mac)))
                {
                    guest.Asset.AssetMacAddresses.Add(mac);
                }

                // Every MAC currently on the asset is marked as found by VMware, including rows
                // that were not just added.
                guest.Asset?.AssetMacAddresses?.ForEach(m => m.Foundbyvmware = true);
            }

            _assetMacAddressRepository.MarkLastSeenByScanType(
                guest.NetworkDevices?.Where(n => !string.IsNullOrEmpty(n.MacAddress)).Select(n => n.MacAddress)
                    .ToList(), ScannedBy.Vmware, true, dbContext);
        }

        /// <summary>
        /// A null lock counts as unlocked. For each unlocked field, Manufacturer takes the explicit
        /// argument, else "VMware" when version contains VMWARE, else empty. Model and serial take
        /// their arguments even when null. SystemSku, Contact and Location are cleared. Lastchanged
        /// is set whether or not anything changed.
        /// </summary>
        public void CheckAssetCustomLocks(AssetCustom assetCustom, DateTime dbDateTime, string version, string model = null, string serial = null, string manufacturer = null)
        {
            if (!assetCustom.ManufacturerLock.HasValue || !assetCustom.ManufacturerLock.Value)
            {
                assetCustom.Manufacturer =
                    !string.IsNullOrWhiteSpace(manufacturer) ? manufacturer :
                    version != null && version.CaseInsensitiveContains("VMWARE") ? "VMware" :
                    string.Empty;
            }

            if (!assetCustom.ModelLock.HasValue || !assetCustom.ModelLock.Value)
            {
                assetCustom.Model = model;
            }

            if (!assetCustom.SerialnumberLock.HasValue || !assetCustom.SerialnumberLock.Value)
            {
                assetCustom.Serialnumber = serial;
            }

            if (!assetCustom.LockSystemSku.HasValue || !assetCustom.LockSystemSku.Value)
            {
                assetCustom.SystemSku = null;
            }

            if (!assetCustom.ContactLock.HasValue || !assetCustom.ContactLock.Value)
            {
                assetCustom.Contact = null;
            }

            if (!assetCustom.LocationLock.HasValue || !assetCustom.LocationLock.Value)
            {
                assetCustom.Location = null;
            }

            assetCustom.Lastchanged = dbDateTime;
        }

        #endregion changes on existing models

        #region Data translators

        /// <summary>
        /// Each status text is lowercased and looked up in its table. Empty or unknown text becomes
        /// 0; for example "GuestToolsRunning" becomes 1.
        /// </summary>
        public void TranslateToolsFields(VirtualMachine guest)
        {
            guest.ToolsVersionStatusAsByte =
                !string.IsNullOrEmpty(guest.ToolsVersionStatusText) &&
                toolsVersionStatus.TryGetValue(guest.ToolsVersionStatusText.ToLowerInvariant(), out var translatedVersionStatus)
                    ? translatedVersionStatus
                    : (byte)0;

            guest.ToolsRunningStatusAsByte =
                !string.IsNullOrEmpty(guest.ToolsRunningStatusText) &&
                toolsRunningStatus.TryGetValue(guest.ToolsRunningStatusText.ToLowerInvariant(), out var translatedRunningStatus)
                    ? translatedRunningStatus
                    : (byte)0;

            guest.ToolsStatusAsByte =
                !string.IsNullOrEmpty(guest.ToolsStatusText) &&
                toolsStatus.TryGetValue(guest.ToolsStatusText.ToLowerInvariant(), out var translatedStatus)
                    ? translatedStatus
                    : (byte)0;
        }

        #endregion Data translators

        #region Private helper methods

        /// <summary>
        /// With a MAC, the lookup tries the asset whose unique key is that MAC, then an asset
        /// owning that MAC row, then the UUID. Without a MAC, only the UUID is tried.
        /// </summary>
        private Asset FindAssetByUniquesAndMac(string macAddress, string uuid, IDbContext context)
        {
            if (!string.IsNullOrWhiteSpace(macAddress))
            {
                var candidate = _assetRepository.GetAssetByAssetUnique(macAddress, context, disableTracking: false);

                return candidate ?? _assetRepository.GetAssetByMacAddress(macAddress, context, disableTracking: false) ??
                    _assetRepository.GetAssetByUuid(uuid, context);
            }

            return _assetRepository.GetAssetByUuid(uuid, context);
        }

        /// <summary>
        /// Import assets keep their key. Other assets are rekeyed to the upper-cased MAC, or to the
        /// UUID when there is no MAC. The change is logged only when the new key differs ignoring
        /// case.
        /// </summary>
        private static void UpdateNonPrimaryAssetUnique(Asset asset, string macAddress, string uuid, string vmName)
        {
            if (asset.Assettype == AssetTypes.Import)
            {
                return;
            }

            var assetUniqueByIp = asset.AssetUnique;

            asset.AssetUnique = !string.IsNullOrWhiteSpace(macAddress) ? macAddress.ToUpperInvariant() : uuid;

            if (!assetUniqueByIp.CaseInsensitiveEquals(asset.AssetUnique))
            {
                LogVmwareScanInfo(
                    $"Changing asset unique from {assetUniqueByIp} to {asset.AssetUnique} for asset {vmName}.");
            }
        }

        /// <summary>
        /// An empty key is left alone. A key containing the IP suffix is always replaced by the MAC
        /// or UUID. A key that parses as a GUID is replaced only when a MAC or UUID is available.
        /// Any other key is kept.
        /// </summary>
        private void UpdateAssetUniqueForTargetUuid(Asset asset, string macAddress, string uuid)
        {
            if (string.IsNullOrWhiteSpace(asset.AssetUnique))
            {
                return;
            }

            if (asset.AssetUnique.CaseInsensitiveContains(Constants.Unique.IP))
            {
                asset.AssetUnique = !string.IsNullOrWhiteSpace(macAddress) ? macAddress.ToUpperInvariant() : uuid;

                return;
            }

            if (string.IsNullOrWhiteSpace(macAddress) && string.IsNullOrWhiteSpace(uuid)) return;

            if (Guid.TryParse(asset.AssetUnique, out _))
            {
                asset.AssetUnique = !string.IsNullOrWhiteSpace(macAddress) ? macAddress.ToUpperInvariant() : uuid;
            }
        }

        /// <summary>
        /// The new asset's unique key is built from MAC, IPv4 and UUID and then upper-cased. Only
        /// MAC rows not scanned by VMware and not in Removed or None status are copied, and each of
        /// them is set to Active.
        /// </summary>
        private static Asset CreateAsset(VirtualMachine vm, DateTime currentDbDateTime)
        {
            var model = new Asset.CreateAssetUniqueModel
            {
                AssetType = AssetTypes.VmwareGuest,
                Domain = string.Empty,
                AssetName = string.Empty,
                Mac = vm.GetMacAddress,
                Ip = vm.Ipv4Address,
                Uuid = vm.Uuid
            };

            var asset = new Asset
            {
                AssetUnique = Asset.CreateAssetUnique(model).ToUpperInvariant(),
                Firstseen = currentDbDateTime,
                Assettype = AssetTypes.VmwareGuest,
                AssetTypeLock = false,
                AssetCustom = new List<AssetCustom>
                {
                    new()
                    {
                        Manufacturer = vm.Version != null && vm.Version.CaseInsensitiveContains("VMWARE")
                            ? "VMware"
                            : string.Empty
                    }
                },
                ManualMAC = false,
                Mac = !string.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : string.Empty,
                AssetMacAddresses = vm.AssetMacAddresses.Where(a =>
                        a.Scannedby != Constants.Vmware &&
                        !(a.Macstatus == MacAssignedStatus.Removed || a.Macstatus == MacAssignedStatus.None))
                    .ToList()
            };

            asset.AssetMacAddresses.ForEach(m => m.Macstatus = MacAssignedStatus.Active);

            return asset;
        }

        /// <summary>
        /// Only VmwareGuest assets are refreshed; assets of other types are returned untouched.
        /// </summary>
        private void UpdateAssetFromVm(VirtualMachine vm, DateTime currentDbDateTime)
        {
            if (vm.Asset.Assettype != AssetTypes.VmwareGuest) return;

            var guestIp = vm.GetIpAddress;

            if (!string.IsNullOrWhiteSpace(guestIp))
            {
                vm.Asset.IPAddress = guestIp;
                vm.Asset.IPNumeric = IpTools.IPtoIPnumeric(guestIp);
            }

            vm.Asset.Scanserver = _scanConfig.ThisServer;
            vm.Asset.ServiceVersion = _scanConfig.ServiceVersion;

            if (_scanConfig.SetLastSeenForIndirectScans(ScannedBy.Vmware))
            {
                vm.Asset.Lastseen = currentDbDateTime;
                vm.Asset.Lasttried = currentDbDateTime;
            }

            var locationId = _scanConfig.TsysIPLocations.GetLocationIdForIp(vm.Asset.IPAddress);
            // A location lookup result of 0 is stored as -1.
            vm.Asset.LocationID = locationId == 0 ? -1 : locationId;

            vm.Asset.FQDN = vm.Fqdn;

            if (string.IsNullOrWhiteSpace(vm.Asset.Mac))
            {
                vm.Asset.Mac = !string.IsNullOrWhiteSpace(vm.GetMacAddress) ? vm.GetMacAddress.ToUpperInvariant() : string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(vm.DomainName))
            {
                // When the domain contains the local marker, the last dot-separated part and its
                // dot are cut off. For example, "corp.local" (10 chars, last part 5) is cut from
                // index 4, leaving "corp".
                vm.Asset.Domain = vm.DomainName.Contains(Constants.VmWare.Local)
                    ? vm.DomainName.Remove(vm.DomainName.Length - 1 - vm.DomainName.Split('.').Last().Length)
                    : vm.DomainName;
            }
            else if (!string.IsNullOrWhiteSpace(vm.HostName))
            {
                // Without a domain name but with a host name, the workgroup constant is used when
                // the asset has no custom record. When it has one, the constant is used only if
                // GuestFullName is non-empty and does not contain "workgroup"; otherwise Domain is
                // set to null.
                if (!vm.Asset.AssetCustom.IsNullOrEmpty())
                {
                    vm.Asset.Domain = !string.IsNullOrWhiteSpace(vm.GuestFullName) &&
                                      !vm.GuestFullName.CaseInsensitiveContains("workgroup")
                        ? Constants.VmWare.WorkGroup
                        : null;
                }
                else
                {
                    vm.Asset.Domain = Constants.VmWare.WorkGroup;
                }
            }

            if (vm.Asset.Descriptionlock != true)
            {
                vm.Asset.Description = vm.ConfigName;
            }

            if (vm.Asset.AssetNameLock != true)
            {
                // The asset name takes the first value MyStrings.Coalesce picks from host name,
                // config name, IPv4 address and the VM's unique identifier, in that order.
                vm.Asset.AssetName = MyStrings.Coalesce(new[] {vm.HostName, vm.ConfigName, vm.Ipv4Address, vm.GetUniqueIdentifier()});
            }

            if (!vm.Asset.AssetCustom.IsNullOrEmpty())
            {
                var assetCustom = vm.Asset.AssetCustom.First();

                CheckAssetCustomLocks(assetCustom, currentDbDateTime, vm.Version);
            }

            // The error string is filled in only after the description and name have been set from
            // ConfigName, so those fields never receive it from here.
            vm.ConfigName ??= Constants.ErrorString;
        }

        private static void LogVmwareScanInfo(string message)
        {
            Log(message);
        }

        /// <summary>
        /// Every message from this class goes to the VmWareService log section, at normal level
        /// unless the caller passes another level.
        /// </summary>
        private static void Log(string message, Exception exception = null, LogLevel logLevel = LogLevel.Normal)
        {
            Logger.LogSection(LogSection.VmWareService, logLevel, exception, message);
        }

        #endregion Private helper methods
    }
}
