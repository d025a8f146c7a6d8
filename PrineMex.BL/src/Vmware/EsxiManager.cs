/*
 * Scans an ESXi host through the vCenter client and stores the result. The host's asset record is
 * refreshed, each virtual machine is created or updated as an asset, and failed or excluded
 * machines are dropped. SaveOrUpdateData drives the whole flow on one shared context. After the VM
 * loop it calls MapCreateincompleteVirtualMachineById, which copies ids from the stored host onto
 * the scanned one and deletes the stored host, so the final AddOrUpdateAndSave writes the scanned
 * object. A failing VM only reverts the pending changes, and the loop then moves on to the next
 * VM.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.DL;
using PrineMex.IBL.Echo;
using PrineMex.IBL.Vmware;
using PrineMex.IDL;
using PrineMex.IDL.Vmware;
using PrineMex.ISA.Vmware;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Strings;
using Ralvorix.VCenterScanning.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using VCenterDomain = PrineMex.Domain.vCenter;

namespace PrineMex.BL.Vmware
{
    [CLSCompliant(false)]
    public class EsxiManager : IEsxiManager
    {
        private readonly IVCenterClient _vCenterClient;
        private readonly IEsxiRepository _esxiRepository;
        private readonly IAssetRepository _assetRepository;
        private readonly IAssetGroupRepository _assetGroupRepository;
        private readonly IVmwareGuestManager _vmManager;
        private readonly IDateTimeService _dateTimeService;
        private readonly IVmwareGuestRepository _vmwareGuestRepository;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly IEchoGroupManager _echoGroupManager;

        public EsxiManager(
            IVCenterClient vCenterClient,
            IVmwareGuestManager vmManager,
            IDateTimeService dateTimeService,
            IEsxiRepository esxiRepository,
            IAssetRepository assetRepository,
            IAssetGroupRepository assetGroupRepository,
            IVmwareGuestRepository vmwareGuestRepository,
            IDbContextFactory dbContextFactory,
            IEchoGroupManager echoGroupManager)
        {
            // Every dependency is required; a null argument throws ArgumentNullException at
            // construction.
            _vCenterClient = vCenterClient ?? throw new ArgumentNullException(nameof(vCenterClient));
            _vmManager = vmManager ?? throw new ArgumentNullException(nameof(vmManager));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _esxiRepository = esxiRepository ?? throw new ArgumentNullException(nameof(esxiRepository));
            _assetRepository = assetRepository ?? throw new ArgumentNullException(nameof(assetRepository));
            _assetGroupRepository = assetGroupRepository ?? throw new ArgumentNullException(nameof(assetGroupRepository));
            _vmwareGuestRepository = vmwareGuestRepository ?? throw new ArgumentNullException(nameof(vmwareGuestRepository));
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _echoGroupManager = echoGroupManager ?? throw new ArgumentNullException(nameof(echoGroupManager));
        }

        public VCenterDomain.Esxi Scan(string username, string password, string ipAddress, List<Ipv4AndMask>? ipv4AndMasks = null)
        {
            // Blocks on the asynchronous vCenter scan and returns its result unchanged; the log
            // line uses null-conditional access because the result, its asset or its product info
            // may be null.
            var esxi = _vCenterClient.ScanEsxi(username, password, ipAddress, ipv4AndMasks).GetAwaiter().GetResult();

            LogSection($"Esxi Scan: {ipAddress}, {esxi?.Asset?.AssetName}, {esxi?.ProductInfo?.OsType}, {esxi?.ProductInfo?.Build}", null, LogLevel.Debug);

            return esxi;
        }

        public int SaveOrUpdateData(VCenterDomain.Esxi esxi, IDbContext dbContext)
        {
            // cm.Context is passed to every repository call below and cm.RevertPendingChanges is
            // used in the catch block, so all of them work on the same context until the manager
            // is disposed at method exit.
            using var cm = new ContextManager(_dbContextFactory, dbContext);

            int esxiId;

            LogSection($"Saving host: {esxi.FullHostName} started", null, LogLevel.Debug);

            // An asset not loaded with the host is looked up by AssetId; if it no longer exists,
            // the host is skipped and 0 is returned instead of an id.
            if (esxi.Asset == null)
            {
                LogSection($"Fetch Asset for {esxi.FullHostName} as it was null", null, LogLevel.Debug);
                esxi.Asset = _assetRepository.GetAsset(esxi.AssetId, context: cm.Context);
            }

            if (esxi.Asset == null)
            {
                LogSection($"Exclude Asset {esxi.FullHostName} as it was removed Asset ID: {esxi.AssetId}", null, LogLevel.Warning);
                return 0;
            }

            // When another product owns the asset, only the vCenter flag is added and the hardware
            // fields, version and name stay as they are.
            if (_echoGroupManager.IsExclusiveToDalteLor(esxi.Asset.AssetUnique, esxi.Asset.IPAddress, esxi.Asset.Mac, cm.Context, out var product, out _))
            {
                LogSection($"Exclude Asset {esxi.FullHostName} as is exclusive to {product}", null, LogLevel.Debug);
                esxi.Asset.ScannedBy |= ScannedBy.Vcenter;
            }
            else
            {
                // Divides twice by 1024, so 68,719,476,736 becomes 65,536.
                esxi.Asset.Memory = esxi.MemorySize / 1024 / 1024;
                esxi.Asset.Processor = StringHelpers.RemoveJunk(esxi.CpuModel)?.Trim();
                // Counts the comma-separated package descriptions, so two entries give 2; a null
                // description leaves the count null.
                esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
                // Drops the last dot-separated label: for "lab.corp.local" the last part "local"
                // has length 5, so [..^6] yields "lab.corp"; a name without a dot is kept as is.
                esxi.Asset.Domain = esxi.DomainName != null && esxi.DomainName.Contains('.') ? esxi.DomainName[..^(esxi.DomainName.Split('.').Last().Length + 1)] : esxi.DomainName;
                esxi.Asset.BuildNumber = Utils.CleanBuildNumber(esxi.ProductInfo?.Build);
                esxi.Asset.Version = esxi.ProductInfo?.Version;
                esxi.Asset.ScannedBy |= ScannedBy.Vcenter;
                // A null lock and a false lock both let the scanned host name overwrite the asset
                // name.
                if (esxi.Asset.AssetNameLock != true)
                {
                    esxi.Asset.AssetName = esxi.FullHostName;
                }
            }

            //keep track of VM's that are excluded, invalid or failed to save
            var tollVmsThatNeedRemoval = new List<VCenterDomain.VirtualMachine>(0);

            // Read once, so every VM of this host gets the same scan timestamp.
            var lastVcenterScanTime = _dateTimeService.GetDatabaseDateTime();

            // Asset group 0 is loaded once, passed to every VM update, and saved again after each
            // VM that is kept.
            var group = _assetGroupRepository.GetAssetGroupById(0, context: cm.Context);

            //Do also the scan for the VM's
            foreach (var vm in esxi.VirtualMachines)
            {
                try
                {
                    var vmNeedsRemoval = false;

                    // Falls back to ConfigName for logging when the guest reports no host name.
                    var name = string.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;

                    // Runs before the asset update, so CreateOrUpdateVmAssetData sees the
                    // translated tools fields.
                    _vmManager.TranslateToolsFields(vm);

                    LogSection($"Process {name} started", null, LogLevel.Debug);

                    // A VM without a config name gets no asset update and is only queued for
                    // removal.
                    if (string.IsNullOrWhiteSpace(vm.ConfigName))
                    {
                        vmNeedsRemoval = true;
                    }
                    else
                    {
                        _vmManager.CreateOrUpdateVmAssetData(vm, esxi, lastVcenterScanTime, group, cm.Context, ScannedBy.Vcenter);
                    }

                    // Excluded and nameless VMs are queued rather than removed here, because
                    // removing from esxi.VirtualMachines while enumerating it would break the
                    // foreach.
                    if (vm.IsExcluded || vmNeedsRemoval)
                    {
                        tollVmsThatNeedRemoval.Add(vm);
                        continue;
                    }

                    // VMs exclusive to DalteLor stay on the host but skip the group save.
                    if (vm.IsDalteLorExclusive)
                    {
                        continue;
                    }

                    LogSection($"Should be added to a group");
                    _assetGroupRepository.UpdateAndSave(group, context: cm.Context);
                }
                catch (Exception ex)
                {
                    LogSection($"Error at saveOrUpdateData for {vm.GetIpAddress}, {vm.GetMacAddress}, assetId: {vm.AssetId}", ex, LogLevel.Error);
                    // Discards whatever this VM left pending in the shared context, so the next VM
                    // and the host save do not carry it; the VM is then dropped unless it is
                    // DalteLor-exclusive.
                    cm.RevertPendingChanges();
                    if (!vm.IsDalteLorExclusive)
                    {
                        tollVmsThatNeedRemoval.Add(vm);
                    }
                }
            }

            //since it is possible the information changed, we assign it again
            MapCreateincompleteVirtualMachineById(esxi, cm.Context);

            #region cleanup after scan

            //Remove VM's that are to be removed from the DB (if they arle already stored there)
            foreach (var vm in tollVmsThatNeedRemoval)
            {
                LogSection($"VM {vm.ConfigName} needs to be removed from the DB and the current esxi object");

                esxi.VirtualMachines.Remove(vm);
                // Only VMs with a positive id are already stored; new ones are just taken off the
                // host object.
                if (vm.Id > 0)
                {
                    _vmwareGuestRepository.RemoveVirtualMachine(vm.Id, cm.Context);
                }
            }

            // Catches VMs still flagged as excluded after the pass above; these leave the host
            // object only, and their stored rows are not deleted here. ToList copies the matches
            // so the list can change during the loop.
            foreach (var vm in esxi.VirtualMachines.Where(x => x.IsExcluded).ToList())
            {
                var name = string.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;
                LogSection($"{name} with IP: {vm.GetIpAddress}, from {esxi.FullHostName} was excluded from Vmware scanning, and therfore removed from the esxi obj", null, LogLevel.Warning);
                esxi.VirtualMachines.Remove(vm);
            }
            #endregion

            LogSection($"Process esxi: {esxi.FullHostName} started");
            {
                // When a stored host was found earlier it has already been deleted, so this saves
                // the scanned object carrying the ids copied onto it.
                var savedEsxi = _esxiRepository.AddOrUpdateAndSave(esxi, context: cm.Context);
                if (savedEsxi is not null && !savedEsxi.IsIncomplete())
                {
                    LogSection($"Saved new esxi {savedEsxi.FullHostName} with {savedEsxi.VirtualMachines.Count} virtual machines", null, LogLevel.Warning);
                }
                else if (savedEsxi is not null && savedEsxi.IsIncomplete())
                {
                    // An incomplete result is saved one more time, and the returned id is that of
                    // the object this last save returns.
                    savedEsxi = _esxiRepository.AddOrUpdateAndSave(savedEsxi, context: cm.Context);
                }
                esxiId = savedEsxi!.Id;
                LogSection($"Esxi group: {esxi.FullHostName} finished, with id: {esxiId}");

                return esxiId;
            }
        }

        /// <summary>
        /// Takes over the stored ids of the esxi and its datastores, then removes the stored esxi so the scanned one can be saved
        /// </summary>
        /// <param name="esxi">The new esxi out of the scan</param>
        private void MapCreateincompleteVirtualMachineById(VCenterDomain.Esxi esxi, IDbContext ctx)
        {
            // Matches the stored host by asset id or host id; with no stored host, the scanned one
            // keeps its own ids and nothing is deleted.
            var savedEsxi = _esxiRepository.GetEsxiByAssetIdOrEsxiId(esxi.AssetId, esxi.Id, ctx);

            if (savedEsxi == null)
            {
                return;
            }

            LogSection($"Mapping incomplete VirtualMachines for esxi: {esxi.FullHostName} to VirtualMachine objects");

            esxi.DatacenterId = savedEsxi.DatacenterId;
            esxi.EsxiClusterId = savedEsxi.EsxiClusterId;
            esxi.AssetId = savedEsxi.AssetId;
            esxi.SslThumbprint = savedEsxi.SslThumbprint;
            esxi.ManagementServerIp = savedEsxi.ManagementServerIp;
            // The IP is taken from the asset rather than the stored host; Asset is non-null here
            // because SaveOrUpdateData returns early otherwise.
            esxi.IpAddress = esxi.Asset.IPAddress;
            esxi.ConnectionState = savedEsxi.ConnectionState;

            // Datastores are paired by the name of their first disk, compared case-insensitively;
            // when several stored datastores match, the last one's cluster and datacenter ids win,
            // and datastores without disks keep their own ids.
            foreach (var datastore in esxi.Datastores)
            {
                if (!datastore.Disks.IsNullOrEmpty())
                {
                    var disk = datastore.Disks.FirstOrDefault();
                    foreach (var existingDatastore in savedEsxi.Datastores)
                    {
                        if (!existingDatastore.Disks.IsNullOrEmpty())
                        {
                            var existingDisk = existingDatastore.Disks.FirstOrDefault();
                            if (disk?.Name?.ToLowerInvariant() == existingDisk?.Name?.ToLowerInvariant())
                            {
                                datastore.DatastoreClusterId = existingDatastore.DatastoreClusterId;
                                datastore.DatacenterId = existingDatastore.DatacenterId;
                            }
                        }
                        else
                        {
                            LogSection($"Disks of datastore {savedEsxi.FullHostName} , {datastore.Id} - {existingDatastore.Id} were null");
                        }
                    }
                }
                else
                {
                    LogSection($"Disks of  datastore {savedEsxi.FullHostName} , {datastore.Id} were null");
                }
            }

            LogSection($"Deleting incomplete Esxi {esxi.FullHostName}");

            // The stored host is deleted and saved at once, so the later AddOrUpdateAndSave writes
            // the scanned host in its place.
            _esxiRepository.RemoveEsxi(savedEsxi, ctx);
            ctx.SaveChanges();
        }

        private static void LogSection(string message, Exception? exception = null, LogLevel? logLevel = null)
        {
            // Calls without a level are logged at Debug in the Vmware section.
            Logger.LogSection(PrineMex.Logging.LogSection.Vmware, logLevel ?? LogLevel.Debug, exception, message);
        }
    }
}
