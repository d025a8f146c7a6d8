/*
 * Scans an ESXi host through the vCenter client and writes the scanned host, its datastores and
 * its virtual machines into the database through repositories that share the caller's database
 * context. The save path first fills the host's asset from the scanned values. If the database
 * already has a record with the same asset id or host id, the scanned host takes over that
 * record's identity, cluster, datacenter and connection fields and the old record is removed. Each
 * virtual machine is then passed to the VM manager, excluded VMs are dropped, the shared asset
 * group is saved, and the host is added or updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EntityFramework.Toolkit;
using PrineMex.Domain.vCenter;
using PrineMex.Domain;
using PrineMex.DL;
using PrineMex.Utilities.Strings;
using log4net;
using Logging = PrineMex.Utilities.Logging.Logging;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.Logging;
using PrineMex.IBL.vCenter;
using PrineMex.IDL.vCenter;
using PrineMex.ISA;
using PrineMex.IDL;
using PrineMex.Domain.Helpers;

namespace PrineMex.BL.vCenter
{
    public class EsxiManager : IEsxiManager
    {
        private readonly IVCenterClient m_VCenterClient;
        private readonly IVirtualMachineManager m_VmManager;
        private readonly IEsxiRepository m_EsxiRepository;
        private readonly IAssetRepository m_AssetsRepository;
        private readonly IAssetGroupRepository m_AssetGroupRepository;
        private readonly IVirtualMachineRepository m_VirtualMachineRepository;
        private readonly ILog m_Logger;
        /// <summary>
        /// Read once in the constructor, so a logging configuration change after construction has
        /// no effect on this instance.
        /// </summary>
        private readonly bool m_ShouldLogDebug;

        public EsxiManager(IVCenterClient vCenterClient, IVirtualMachineManager vmManager)
        {
            m_VCenterClient = vCenterClient ?? throw new ArgumentNullException(nameof(vCenterClient));
            m_VmManager = vmManager ?? throw new ArgumentNullException(nameof(vmManager));
            // The four repositories come from the static builder rather than the constructor, so
            // only the client and VM manager can be supplied by the caller.
            m_EsxiRepository = RepositoryBuilder.GetRepository<IEsxiRepository>();
            m_AssetsRepository = RepositoryBuilder.GetRepository<IAssetRepository>();
            m_AssetGroupRepository = RepositoryBuilder.GetRepository<IAssetGroupRepository>();
            m_VirtualMachineRepository = RepositoryBuilder.GetRepository<IVirtualMachineRepository>();
            m_Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            m_ShouldLogDebug = Logging.ShouldBeLogged(LogSection.SERVICE_SCANNER_VCENTER, LogLevel.DEBUG);
        }

        #region [ IEsxiManager Implementation ]
        public Esxi Scan(string username, string password, string ipAddress)
        {
            // Only the username is written to the log; the password is passed straight through to
            // the client.
            LogDebug($"Scaning Esxi with credentials username '{username}'.");
            return m_VCenterClient.ScanEsxi(username, password, ipAddress);
        }

        public int SaveOrUpdateData(Esxi esxi, IDbContext dbContext)
        {
            LogDebug($"Saving Esxi '{esxi.FullHostName}'...");
            // One database timestamp is taken up front and handed to every VM update, so all VMs
            // saved in this call share the same time.
            var dateTime = m_EsxiRepository.GetDbDate(dbContext);
            // The asset group with id 0 is loaded once and shared by every VM in the loop below;
            // it is saved after each included VM and once more at the end.
            var assetGroup = m_AssetGroupRepository.GetAssetGroupById(0, dbContext);
            var esxiVms = esxi.VirtualMachines;

            // Every later asset assignment dereferences esxi.Asset, so it has to be loaded here
            // when the scanned object arrives without one.
            if (esxi.Asset == null)
            {
                LogDebug($"Esxi '{esxi.FullHostName}' asset is null, it needs to be retrieved from the DB.");
                esxi.Asset = m_AssetsRepository.GetAsset(esxi.AssetId, dbContext);
            }

            // Check for Esxi name change
            var scanningNameChangeEsxi = m_EsxiRepository.GetEsxiByAssetIdOrEsxiId(esxi.AssetId, esxi.Id, dbContext);

            // Divides by 1024 twice, e.g. 17179869184 becomes 16384.
            esxi.Asset.Memory = esxi.MemorySize / 1024 / 1024;
            esxi.Asset.Processor = esxi.CpuModel.RemoveJunk()?.Trim();
            // Counts the comma-separated package descriptions, e.g. "cpu0,cpu1" gives 2; a null
            // description leaves the count null.
            esxi.Asset.NrProcessors = esxi.CpuPackagesDescriptions?.Split(',').ToList().Count;
            esxi.Asset.Domain = esxi.DomainName;
            esxi.Asset.BuildNumber = esxi.ProductInfo?.Build;
            esxi.Asset.Version = esxi.ProductInfo?.Version;

            // The host name replaces the asset name unless the lock is explicitly true; a null
            // lock counts as unlocked.
            if (esxi.Asset.AssetNameLock == null || !esxi.Asset.AssetNameLock.Value)
            {
                esxi.Asset.AssetName = esxi.FullHostName;
            }

            // A matching database record means the same host is being saved again, so the scanned
            // object inherits the stored identity and placement fields while taking its IP address
            // from the asset.
            if (scanningNameChangeEsxi != null)
            {
                LogDebug($"Esxi '{esxi.FullHostName}' seems to be an ip address change for a Esxi server, will check if we need to fix asset groups.");
                esxi.DatacenterId = scanningNameChangeEsxi.DatacenterId;
                esxi.EsxiClusterId = scanningNameChangeEsxi.EsxiClusterId;
                esxi.AssetId = scanningNameChangeEsxi.AssetId;
                esxi.SslThumbprint = scanningNameChangeEsxi.SslThumbprint;
                esxi.ManagementServerIp = scanningNameChangeEsxi.ManagementServerIp;
                esxi.IpAddress = esxi.Asset.IPAddress;
                esxi.ConnectionState = scanningNameChangeEsxi.ConnectionState;

                // Scanned and stored datastores are paired by the name of their first disk; each
                // stored match copies its cluster and datacenter ids, so with several matches the
                // last one wins.
                foreach (var scanningDs in esxi.Datastores)
                {
                    //in some cases the datastore is extrack, but the dbcontext didn't have the disks
                    if (!scanningDs.Disks.IsNullOrEmpty())
                    {
                        var scanningDisk = scanningDs.Disks.First(); //datastore owns 1 disk always

                        foreach (var dbDs in scanningNameChangeEsxi.Datastores)
                        {
                            //in some cases the datastore is extrack, but the dbcontext didn't have the disks
                            if (!dbDs.Disks.IsNullOrEmpty())
                            {
                                var dbDisk = dbDs.Disks.First(); //datastore owns 1 disk always

                                // The comparison ignores case, and two null names compare equal,
                                // so disks without names are treated as a match.
                                if (scanningDisk?.Name?.ToLowerInvariant() != dbDisk?.Name?.ToLowerInvariant())
                                {
                                    continue;
                                }

                                scanningDs.DatastoreClusterId = dbDs.DatastoreClusterId;
                                scanningDs.DatacenterId = dbDs.DatacenterId;
                            }
                            else
                            {
                                LogDebug($"Database Datastore '{dbDs.Id}' (scanning Datastore '{scanningDs.Id}') for Esxi '{scanningNameChangeEsxi.FullHostName}' asset group does not contain disks.");
                            }
                        }
                    }
                    else
                    {
                        LogDebug($"Scanning Datastore '{scanningDs.Id}' for Esxi '{scanningNameChangeEsxi.FullHostName}' asset group does not contain disks.");
                    }
                }

                LogDebug($"Removing Esxi '{scanningNameChangeEsxi.FullHostName}' from DB...");
                // Removal comes after all values have been copied from the stored record, because
                // those copies read its fields and datastores.
                m_EsxiRepository.RemoveEsxi(scanningNameChangeEsxi, dbContext);
            }

            // Excluded VMs are gathered here and removed after the loop, because esxiVms is the
            // same list as esxi.VirtualMachines and removing from it while enumerating would
            // throw.
            var vmsToRemove = new List<VirtualMachine>(0);
            foreach (var vm in esxiVms)
            {
                try
                {
                    // 0 - Find vm root asset and other to be removed assets
                    var assetName = string.IsNullOrEmpty(vm.HostName) ? vm.ConfigName : vm.HostName;
                    LogDebug($"Process Esxi Vm - '{assetName}'...");

                    // The candidate list always ends with the host's own asset, as built by
                    // GetAssetsToBeRemoved.
                    var assetsToBeRemoved = GetAssetsToBeRemoved(esxi, scanningNameChangeEsxi, esxiVms, dbContext);
                    m_VmManager.CreateOrUpdateVmAssetData(vm, esxi, assetsToBeRemoved, dateTime, assetGroup, dbContext);

                    if (vm.IsExcluded)
                    {
                        vmsToRemove.Add(vm);
                    }
                    else
                    {
                        m_AssetGroupRepository.UpdateAndSave(assetGroup, dbContext);
                    }
                }
                catch(Exception e)
                {
                    // A failing VM is logged at debug level regardless of m_ShouldLogDebug, and
                    // the loop continues with the next VM.
                    m_Logger.Debug($"Something went wrong trying to save vm: IP: '{vm.GetIpAddress}' MAC: '{vm.GetMacAddress}' ASSET ID: '{vm.AssetId}'", e);
                }
            }

            // Removing, if any, "excluded" vms (added as a fix to the LS-3289, we would remove the assets if we found the vms assets being also part of excluded cluster/+esxi )
            foreach (var vm in vmsToRemove)
            {
                esxi.VirtualMachines.Remove(vm);
            }

            LogDebug("Esxi process ended, saving asset group...");
            m_AssetGroupRepository.UpdateAndSave(assetGroup, dbContext);

            LogDebug($"Esxi '{esxi.FullHostName}' saving obj in db...");
            // Returns the id of the saved entity, which is the stored id when a previous record
            // was taken over.
            return m_EsxiRepository.AddOrUpdateAndSave(esxi, dbContext).Id;
        }

        /// <summary>
        /// Looks up VM assets under the stored host id, or 0 when there is no stored host. If fewer
        /// assets than VMs are found, for example 2 for 3 VMs, it also matches assets by BIOS UUID
        /// and merges and deduplicates the results. It then adds the scanned host's asset and drops
        /// every asset whose QRadar identity is set to Suppress.
        /// </summary>
        private List<Asset> GetAssetsToBeRemoved(Esxi scanningEsxi, Esxi dbEsxi, List<VirtualMachine> vms, IDbContext dbContext)
        {
            var assets = m_VirtualMachineRepository.GetVmAssetsByEsxiIdAndVmUniques(dbEsxi?.Id ?? 0, vms, dbContext);
            if (vms.Count > assets.Count)
            {
                var guids = vms.Select(x => x.BiosUuid).ToList();
                var assetMatchingGuid = m_AssetsRepository.GetAssetByAssetUnique(new List<string>(), guids, string.Empty, dbContext);
                assets.AddRange(assetMatchingGuid);
                assets = assets.Distinct().ToList();
            }

            assets.Add(scanningEsxi.Asset);
            assets.RemoveAll(x => x.SuppressQRadarIdentity == SuppressQRadarIdentityOption.Suppress);

            return assets;
        }

        /// <summary>
        /// Skips building the debug entry in the logger unless debug logging for the vCenter
        /// scanner section was enabled at construction.
        /// </summary>
        private void LogDebug(string log)
        {
            if (m_ShouldLogDebug)
            {
                m_Logger.Debug(log);
            }
        }

        /// <summary>
        /// Delegates to the repository, which removes the host together with its assets.
        /// </summary>
        public void RemoveEsxiIncludingAssets(int esxiId, IDbContext dbContext)
        {
            m_EsxiRepository.RemoveEsxiIncludingAssets(esxiId, dbContext);
        }

        /// <summary>
        /// Returns whatever the repository finds for the id, without asset data.
        /// </summary>
        public Esxi GetEsxi(int esxiId, IDbContext dbContext)
        {
            var esxi = m_EsxiRepository.GetEsxiByEsxiId(esxiId, dbContext);
            return esxi;
        }

        /// <summary>
        /// Same as GetEsxi but uses the repository query that also loads assets.
        /// </summary>
        public Esxi GetEsxiIncludingAssets(int esxiId, IDbContext dbContext)
        {
            var esxi = m_EsxiRepository.GetEsxiIncludingAssetsById(esxiId, dbContext);
            return esxi;
        }


        #endregion [ IEsxiManager Implementation ]
    }
}
