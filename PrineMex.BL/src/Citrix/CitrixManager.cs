/*
 * Stores the result of a Citrix Virtualization scan as asset records and pool rows, and records
 * scan failures against those assets. A caller first looks up any stored pool with GetOldPool and
 * then passes it and the freshly scanned pool to SavePool. SavePool creates or updates an asset
 * for the pool, each host and each guest, drops hosts and guests that end up without an asset, and
 * then either inserts the new pool or replaces the old one. After the pool rows are saved, it
 * links storages and block devices and marks the reported MAC addresses as last seen. The
 * last-tried and error methods are separate entry points that stamp Lasttried and swap asset error
 * rows without changing the pool structure. All persistence goes through injected repositories and
 * the IDbContext that the caller passes to each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Citrix;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Citrix;
using PrineMex.IBL.Echo;
using PrineMex.IDL;
using PrineMex.IDL.Citrix;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.IpAddresses;
using Microsoft.Extensions.DependencyInjection;

namespace PrineMex.BL.Citrix
{
    /// <summary>
    /// Public entry point for Citrix scan persistence; every public method works on the IDbContext
    /// it is given and keeps nothing between calls.
    /// </summary>
    [CLSCompliant(false)]
    public class CitrixManager : ICitrixManager
    {
        /// <summary>
        /// These readonly collaborators are the class's only state; they are resolved once in the
        /// constructor and shared by every method.
        /// </summary>
        private readonly ICitrixPoolRepository poolRepository;
        private readonly ICitrixHostRepository hostRepository;
        private readonly IAssetRepository assetRepository;
        private readonly IAssetErrorRepository assetErrorRepository;
        private readonly IAssetMacAddressRepository macAddressRepository;
        private readonly IAssetGroupRepository assetGroupRepository;
        private readonly IDateTimeService dateTimeService;
        private readonly IIndirectScanRepository indirectScanRepository;
        private readonly IScanConfig scanConfig;
        private readonly IAssetCustomRepository assetCustomRepository;
        private readonly IEchoGroupManager echoGroupManager;

        public CitrixManager(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("Please add \"services.AddDataLayerServices();\" in ConfigureServices method under Startup.cs ");
            }

            // GetRequiredService throws when a service is not registered, so a missing
            // registration fails here at construction rather than on first use.
            this.poolRepository = serviceProvider.GetRequiredService<ICitrixPoolRepository>();
            this.hostRepository = serviceProvider.GetRequiredService<ICitrixHostRepository>();
            this.assetRepository = serviceProvider.GetRequiredService<IAssetRepository>();
            this.assetErrorRepository = serviceProvider.GetRequiredService<IAssetErrorRepository>();
            this.macAddressRepository = serviceProvider.GetRequiredService<IAssetMacAddressRepository>();
            this.assetGroupRepository = serviceProvider.GetRequiredService<IAssetGroupRepository>();
            this.dateTimeService = serviceProvider.GetRequiredService<IDateTimeService>();
            this.indirectScanRepository = serviceProvider.GetRequiredService<IIndirectScanRepository>();
            this.scanConfig = serviceProvider.GetRequiredService<IScanConfig>();
            this.assetCustomRepository = serviceProvider.GetRequiredService<IAssetCustomRepository>();
            this.echoGroupManager = serviceProvider.GetRequiredService<IEchoGroupManager>();
        }

        /// <summary>
        /// Tries four lookups in turn and stops at the first that yields a pool: the host's asset
        /// id (only when hostAssetId parses as an int), the MAC, the IP, and finally an asset whose
        /// unique is "M" plus the MAC or the IP, mapped to its pool. For example, hostAssetId "abc"
        /// fails TryParse, so the search starts at the MAC. Returns null when every step misses.
        /// </summary>
        public CitrixPool GetOldPool(string hostAssetId, string mac, string ip, IDbContext dbContext)
        {
            CitrixPool citrixPool = null;
            // Try with host asset id
            if (int.TryParse(hostAssetId, out int hostAssetIdInt))
            {
                // A host row can exist without a pool, so both the host and its PoolId must be
                // present before the pool is loaded.
                CitrixHost citrixHost = this.hostRepository.GetByAssetId(hostAssetIdInt, dbContext);
                if (citrixHost != null && citrixHost.PoolId != null)
                {
                    citrixPool = this.poolRepository.GetPoolById((int)citrixHost.PoolId, dbContext);
                }
            }

            //second try with mac
            if (citrixPool == null)
            {
                // The MAC lookup runs whenever the asset id path found nothing, including when
                // hostAssetId was not numeric.
                citrixPool = this.poolRepository.GetPoolByMacAddress(mac, dbContext);

                //last resort with IP
                if (citrixPool == null)
                {
                    citrixPool = this.poolRepository.GetPoolByIpAddress(ip, dbContext);

                    if (citrixPool == null)
                    {
                        // Last resort: the asset table is searched by unique, first with the MAC
                        // and then with the IP, both with the "M" prefix, and the pool is then
                        // looked up by that asset's id.
                        Domain.Asset assetByUnique = this.assetRepository.GetAssetByAssetUnique($@"M{mac}", dbContext);
                        if (assetByUnique == null)
                        {
                            assetByUnique = this.assetRepository.GetAssetByAssetUnique($@"M{ip}", dbContext);
                        }

                        if (assetByUnique != null)
                        {
                            citrixPool = this.poolRepository.GetPoolByAssetId(assetByUnique.Id, dbContext);
                            if (citrixPool != null)
                            {
                                this.Log($@"Got pool through asset table ({assetByUnique.AssetUnique}) mapping to pool");
                            }
                        }
                    } else
                    {
                        this.Log($@"Got pool through IP {ip}");
                    }
                } else
                {
                    this.Log($@"Got pool through MAC {mac}");
                }
            } else
            {
                this.Log($@"Got pool through assetId {hostAssetId}");
            }

            // Reached with null only after every fallback has failed; the log lists all three
            // inputs that were tried.
            if (citrixPool == null)
            {
                this.Log($@"No pool found, returning null. Info: {hostAssetId}, {ip}, {mac}");
            }

            return citrixPool;
        }

        /// <summary>
        /// The order of steps matters: assets are upserted first so that every host and guest
        /// either gets an Asset or is pruned, foreign keys are copied from those assets, and only
        /// then is the pool inserted or replaced. MAC addresses are marked last, after the pool is
        /// stored. When guestsExcluded is true, guest lists are emptied before any upsert, so no
        /// guest assets are created or touched.
        /// </summary>
        public void SavePool(CitrixPool oldPool, CitrixPool newPool, string successIp, string servername, string serviceVersion, ITsysIpLocations locationProvider, bool guestsExcluded, IDbContext dbContext)
        {
            // One database timestamp is used for every Firstseen, Lastseen and Lasttried written
            // during this save, so all assets from one scan share the same time. The asset group
            // with id 0 is loaded next, and every newly created asset is added to it.
            DateTime now = this.dateTimeService.GetDatabaseDateTime();

            // Get asset group
            AssetGroup assetGroup = this.assetGroupRepository.GetAssetGroupById(0, dbContext);

            // Appliances and virtual interfaces lose their guest lists here; UpdatePool later puts
            // the old pool's guest lists back onto them.
            if (guestsExcluded)
            {
                foreach (CitrixAppliance citrixAppliance in newPool.Appliances)
                {
                    citrixAppliance.Guests = new List<CitrixGuest>();
                }

                foreach (CitrixVirtualInterface citrixVirtualInterface in newPool.VirtualInterfaces)
                {
                    citrixVirtualInterface.Guests = new List<CitrixGuest>();
                }
            }

            // save asset
            newPool.Asset = this.UpsertPoolAsset(newPool, successIp, now, assetGroup, servername, serviceVersion, dbContext);
            // Each host goes through UpsertHostAsset; when guests are excluded, the host's guest
            // list is emptied instead of being upserted.
            foreach (CitrixHost citrixHost in newPool.Hosts)
            {
                // UpsertHostAsset returns null for a host that belongs to DalteLor and has no
                // existing asset. Such hosts are removed further down.
                citrixHost.Asset = this.UpsertHostAsset(citrixHost, now, assetGroup, servername, serviceVersion, locationProvider, dbContext);

                if (guestsExcluded)
                {
                    citrixHost.Guests = new List<CitrixGuest>();
                } else
                {
                    // UpsertGuestAsset returns null for a guest with no virtual interfaces or one
                    // that is new and exclusive to DalteLor; those guests are pruned a few steps
                    // below.
                    foreach (CitrixGuest citrixGuest in citrixHost.Guests)
                    {
                        citrixGuest.Asset = this.UpsertGuestAsset(citrixGuest, now, assetGroup, servername, serviceVersion, locationProvider, dbContext);
                    }
                }
            }

            // delete all hosts and guests without an asset relation (sync with all configured credentials...)
            newPool.Hosts.RemoveAll(ch => ch == null || ch.Asset == null);

            foreach (CitrixHost citrixHost in newPool.Hosts)
            {
                // Guests are pruned only on the hosts that survived the previous RemoveAll.
                citrixHost.Guests.RemoveAll(g => g == null || g.Asset == null);
            }

            // UpsertPoolAsset always returns an asset, so the pool always gets an AssetId.
            newPool.AssetId = newPool.Asset.Id;

            // single entity relations
            foreach (CitrixHost citrixHost in newPool.Hosts)
            {
                // After pruning, every remaining host and guest has an Asset, so each of these
                // reads of Asset.Id finds a value.
                citrixHost.AssetId = citrixHost.Asset.Id;
                foreach (CitrixGuest citrixGuest in citrixHost.Guests)
                {
                    citrixGuest.AssetId = citrixGuest.Asset.Id;
                }
            }

            // Null entries in the interface lists are removed before the database step so they are
            // not handed to the repository.
            this.RemoveEmptyInterfaces(newPool);

            // db actions
            if (oldPool == null)
            {
                // With no stored pool, the new pool is inserted after any host and guest rows that
                // refer to the same assets are deleted.
                this.InsertPool(newPool, dbContext);
            } else
            {
                // With a stored pool, UpdatePool merges old hosts and guests into newPool, then
                // deletes the old pool and stores the new one.
                this.UpdatePool(oldPool, newPool, now, guestsExcluded, dbContext);
            }

            // Runs after the pool is stored. With guestsExcluded it empties host guest lists once
            // more, so guest MACs are skipped.
            this.MarkMacAddressesLastSeen(newPool, guestsExcluded, dbContext);
        }

        /// <summary>
        /// Marks as last seen, for the Citrix scan type, the MACs of the pool's physical
        /// interfaces, of each host's physical interfaces and, unless guests are excluded, of each
        /// guest's virtual interfaces. A null host or a null interface list produces a null list
        /// argument instead of an exception here.
        /// </summary>
        private void MarkMacAddressesLastSeen(CitrixPool citrixPool, bool excludeGuests, IDbContext context)
        {
            if (citrixPool == null)
            {
                return;
            }

            // Pool-level interfaces are passed first, as one batch, before the per-host batches.
            this.macAddressRepository.MarkLastSeenByScanType(citrixPool.PhysicalInterfaces.Select(pi => pi.Mac).ToList(), ScannedBy.Citrix, true, context);

            foreach (CitrixHost citrixHost in citrixPool.Hosts)
            {
                this.macAddressRepository.MarkLastSeenByScanType(citrixHost?.PhysicalInterfaces?.Select(citrixPhysicalInterface => citrixPhysicalInterface.Mac).ToList(), ScannedBy.Citrix, true, context);

                if (citrixHost != null)
                {
                    if (excludeGuests)
                    {
                        // This replaces the host's guest list on the pool object, so after
                        // SavePool returns with guests excluded, the in-memory hosts carry no
                        // guests even though UpdatePool had restored them before saving.
                        citrixHost.Guests = new List<CitrixGuest>();
                    } else
                    {
                        foreach (CitrixGuest citrixGuest in citrixHost.Guests)
                        {
                            this.macAddressRepository.MarkLastSeenByScanType(citrixGuest?.VirtualInterfaces?.Select(citrixVi => citrixVi.Mac).ToList(), ScannedBy.Citrix, true, context);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes null entries from the interface lists of the pool, its hosts, their guests and
        /// its networks. Appliances are not visited. A null pool does nothing.
        /// </summary>
        private void RemoveEmptyInterfaces(CitrixPool citrixPool)
        {
            if (citrixPool != null)
            {
                citrixPool.PhysicalInterfaces?.RemoveAll(pi => pi == null);
                citrixPool.VirtualInterfaces?.RemoveAll(vi => vi == null);

                if (citrixPool.Hosts != null)
                {
                    foreach (CitrixHost citrixHost in citrixPool.Hosts)
                    {
                        // The null-conditional operator covers a null host, but the host's
                        // PhysicalInterfaces list itself is used without a null check.
                        citrixHost?.PhysicalInterfaces.RemoveAll(pi => pi == null);

                        if (citrixHost?.Guests != null)
                        {
                            foreach (CitrixGuest citrixGuest in citrixHost.Guests)
                            {
                                citrixGuest.VirtualInterfaces.RemoveAll(vi => vi == null);
                            }
                        }
                    }
                }

                if (citrixPool.Networks != null)
                {
                    foreach (CitrixNetwork citrixNetwork in citrixPool.Networks)
                    {
                        citrixNetwork?.PhysicalInterfaces.RemoveAll(pi => pi == null);
                        citrixNetwork?.VirtualInterfaces.RemoveAll(vi => vi == null);
                    }
                }
            }
        }


        /// <summary>
        /// Handles the case where no old pool exists. Host and guest rows for the same asset ids
        /// are deleted first, so an asset already linked under another pool is detached before this
        /// pool claims it. Storages and block devices are linked after SaveChanges, from the
        /// StorageId and DiskImageId values the saved entities carry.
        /// </summary>
        private void InsertPool(CitrixPool poolToSimpleSave, IDbContext context)
        {
            this.Log($@"Saving {poolToSimpleSave.Name} not through update... only simple insert");

            // Distinct keeps an asset id that appears on several hosts or guests from being passed
            // more than once.
            List<int> hostIds = poolToSimpleSave.Hosts.Select(ch => ch.AssetId).Distinct().ToList();
            List<int> guestIds = poolToSimpleSave.Hosts.SelectMany(ch => ch.Guests).Select(g => g.AssetId).Distinct().ToList();

            this.poolRepository.DeleteHostsAndGuests(hostIds, guestIds, context);

            this.poolRepository.AddOrUpdate(poolToSimpleSave, context);
            context.SaveChanges();

            this.Log($@"Full pool updated with IDs: {poolToSimpleSave.BuildInfoMessage()}");

            CitrixManager.LinkStorages(this.poolRepository, poolToSimpleSave, context);
            CitrixManager.LinkVirtualBlockDevices(this.poolRepository, poolToSimpleSave, context);
        }

        /// <summary>
        /// Merges what the old pool knew into newPool before replacing it. For each old host: if
        /// its asset still exists but the new scan no longer reports it, the host is carried over
        /// only when it was never IP-scanned, and its VM guests get Lasttried stamped. If the host
        /// is still reported, old guests missing from the new scan are copied into the matching new
        /// host. With guests excluded, old guest lists are reattached. The old pool is then deleted
        /// and the new one stored and linked.
        /// </summary>
        private void UpdatePool(CitrixPool oldPool, CitrixPool newPool, DateTime now, bool excludeGuests, IDbContext context)
        {
            this.Log($@"Updating pool {newPool.Name}");

            // This local repository, taken from RepositoryBuilder, shadows the injected field;
            // Update calls in this method go through it, while GetAsset reads use the field.
            IAssetRepository assetRepository = RepositoryBuilder.GetRepository<IAssetRepository>();

            // Iterates a snapshot array of the old pool's hosts; newPool.Hosts grows inside the
            // loop.
            foreach (CitrixHost newHost in oldPool.Hosts.ToArray())
            {
                Asset hostAssetInDb = this.assetRepository.GetAsset(newHost.AssetId, context);

                // Selects an old host whose asset still exists in the database but whose id
                // matches no host in the new scan.
                if (hostAssetInDb != null && newPool.Hosts.All(ch => ch.AssetId != hostAssetInDb.Id))
                {
                    // An asset with no IP scan is known only through Citrix, so the host stays in
                    // the pool. Only Lasttried and the Citrix flag change, and Lastseen keeps its
                    // earlier value. A host that was IP-scanned is not added, so it drops out of
                    // the pool.
                    if (hostAssetInDb.LastIPScan == null)
                    {
                        hostAssetInDb.Lasttried = now;
                        hostAssetInDb.ScannedBy |= ScannedBy.Citrix;

                        assetRepository.Update(hostAssetInDb, context);

                        newPool.Hosts.Add(newHost);
                    }

                    // Collects ids of guests whose asset exists but fails the VM test above, for
                    // example an asset whose type is no longer VM; they are removed from this
                    // host's guest list below.
                    List<int> asssetIdGuests = new List<int>();

                    foreach (CitrixGuest guest in newHost.Guests)
                    {
                        Asset guestAssetInDb = this.assetRepository.GetAsset(guest.AssetId, context);

                        // The VM guest is compared against the asset ids of the new hosts, not of
                        // the new guests; a match skips the stamp and puts the guest into the
                        // removal list.
                        if (guestAssetInDb != null && guestAssetInDb.Assettype == AssetTypes.VM && newPool.Hosts.All(ch => ch.AssetId != guestAssetInDb.Id))
                        {
                            guestAssetInDb.Lasttried = now;
                            guestAssetInDb.ScannedBy |= ScannedBy.Citrix;
                            // Update instead of insert because we want to prevent Lastseen to be overwritten.
                            assetRepository.Update(guestAssetInDb, context);
                        } else if (guestAssetInDb != null)
                        {
                            asssetIdGuests.Add(guestAssetInDb.Id);
                        }
                    }

                    //check for assets that might be upgraded later on, ignore them for now. So that we keep asset id and pool relation
                    newHost.Guests.RemoveAll(g => asssetIdGuests.Contains(g.AssetId));
                } else
                {
                    // The host was reported again, so the matching new host receives the old
                    // guests that the new scan did not report.
                    CitrixHost newHostInDb = newPool.Hosts.FirstOrDefault(ch => ch.AssetId == newHost.AssetId);
                    if (newHostInDb != null)
                    {
                        foreach (CitrixGuest guest in newHost.Guests)
                        {
                            Asset guestAssetInDb = this.assetRepository.GetAsset(guest.AssetId, context);

                            // Copies over only guests whose asset still exists and whose id
                            // appears under no host of the new pool, so a guest that moved to
                            // another host in the new scan is not duplicated.
                            if (guestAssetInDb != null && newPool.Hosts.SelectMany(ch => ch.Guests).All(g => g.AssetId != guestAssetInDb.Id))
                            {
                                // Non-VM guest assets are still copied into the new host, but
                                // their Lasttried and flags are left unchanged.
                                if (guestAssetInDb.Assettype == AssetTypes.VM)
                                {
                                    guestAssetInDb.Lasttried = now;
                                    guestAssetInDb.ScannedBy |= ScannedBy.Citrix;
                                    // Update instead of insert because we want to prevent Lastseen to be overwritten.
                                    assetRepository.Update(guestAssetInDb, context);
                                }

                                newHostInDb.Guests.Add(guest);
                            }
                        }
                    }
                }

                //delete guests and hosts that no longer exist
                List<int> currentCitrixHostIds = newPool.Hosts.Select(ch => ch.AssetId).Distinct().ToList();
                List<int> currentCitrixGuestIds = newPool.Hosts.SelectMany(ch => ch.Guests).Select(g => g.AssetId).Distinct().ToList();

                // Runs once per old host, inside the loop, each time with the id lists as they
                // stand, so hosts and guests merged by earlier iterations are included in later
                // deletes.
                this.poolRepository.DeleteHostsAndGuests(currentCitrixHostIds, currentCitrixGuestIds, context);
            }

            // SavePool emptied every guest list when guests are excluded; here each new host,
            // appliance and virtual interface takes the guest list of the old one with the same
            // AssetId, so stored guest links survive a scan that skipped guests.
            if (excludeGuests)
            {
                // Keep old pool connections, but replace first-level assets
                foreach (CitrixHost newHost in newPool.Hosts)
                {
                    this.Log($@"exclude guests... only keep older host data");
                    CitrixHost oldHost = oldPool.Hosts.FirstOrDefault(ch => ch.AssetId == newHost.AssetId);
                    if (oldHost != null)
                    {
                        newHost.Guests = oldHost.Guests;
                    }
                }

                foreach (CitrixAppliance newAppliance in newPool.Appliances)
                {
                    this.Log($@"exclude guests... only keep older appliance data");

                    // Unlike the host and virtual interface loops, this lookup tolerates a null
                    // old pool.
                    CitrixAppliance oldAppliance = oldPool?.Appliances.FirstOrDefault(ch => ch.AssetId == newAppliance.AssetId);

                    if (oldAppliance != null)
                    {
                        newAppliance.Guests = oldAppliance.Guests;
                    }
                }

                foreach (CitrixVirtualInterface newVi in newPool.VirtualInterfaces)
                {
                    this.Log($@"exclude guests... only keep older virtualInterfaces data");
                    CitrixVirtualInterface oldVi = oldPool.VirtualInterfaces.FirstOrDefault(ch => ch.AssetId == newVi.AssetId);
                    if (oldVi != null)
                    {
                        newVi.Guests = oldVi.Guests;
                    }
                }
            }

            // The old pool is deleted by its asset id before the new pool is added; the single
            // SaveChanges below commits both.
            this.poolRepository.DeletePoolByAssetId(oldPool.AssetId, context);

            ICitrixPoolRepository citrixPoolRepository = RepositoryBuilder.GetRepository<ICitrixPoolRepository>();
            // Writes go through a repository taken from RepositoryBuilder; the same instance is
            // then used for linking storages and block devices.
            citrixPoolRepository.AddOrUpdate(newPool, context);

            context.SaveChanges();

            this.Log($@"Full pool updated with IDs: {newPool.BuildInfoMessage()}");

            CitrixManager.LinkStorages(citrixPoolRepository, newPool, context);
            CitrixManager.LinkVirtualBlockDevices(citrixPoolRepository, newPool, context);
        }

        /// <summary>
        /// Chooses the MAC and IP that identify the pool: the first management physical interface
        /// if any; otherwise the only interface when exactly one exists; otherwise no MAC and the
        /// successful scan IP. For example, two interfaces with neither marked as management give a
        /// null MAC and ip unchanged. The asset is then found by its unique or created, refreshed
        /// and saved along with the group.
        /// </summary>
        private Domain.Asset UpsertPoolAsset(CitrixPool pool, string ip, DateTime now, AssetGroup group, string servername, string serviceVersion, IDbContext context)
        {
            this.Log($@"Saving asset for pool {pool.Name}");
            List<CitrixPhysicalInterface> poolPis = pool.PhysicalInterfaces.Where(pi => pi.ManagementInterface).ToList();

            string macFromHost = null;
            string ipFromHosts = ip;
            if (poolPis.Any())
            {
                macFromHost = poolPis.First().Mac;
                ipFromHosts = poolPis.First().Ip;
            } else
            {
                if (pool.PhysicalInterfaces.Count == 1)
                {
                    macFromHost = pool.PhysicalInterfaces[0].Mac;
                    ipFromHosts = pool.PhysicalInterfaces[0].Ip;
                }
            }

            // Domain and name are passed empty, so the pool's unique depends only on the type, MAC
            // and IP chosen above.
            string assetUnique = Domain.Asset.CreateAssetUnique(new Domain.Asset.CreateAssetUniqueModel { AssetType = AssetTypes.POOL, Domain = string.Empty, AssetName = string.Empty, Mac = macFromHost, Ip = ipFromHosts });

            Domain.Asset x = this.assetRepository.GetAssetByAssetUnique(assetUnique, context);
            if (x == null)
            {
                this.Log($@"No asset found with unique {assetUnique}. Creating new asset.");
                x = new Domain.Asset()
                {
                    AssetUnique = assetUnique,
                    Firstseen = now,
                    Assettype = AssetTypes.POOL,
                    AssetTypeLock = false,
                    AssetCustom = new List<AssetCustom> { new AssetCustom() }
                };

                // A new asset becomes part of the group here and is stored by the AddOrUpdate and
                // group save below.
                group.Assets.Add(x);
            } else
            {
                this.Log($@"Asset found with unique {assetUnique}. Updating existing asset.");
                // An existing pool asset that scanned successfully loses any earlier host-scan,
                // missing-master or unknown-error rows.
                this.assetErrorRepository.RemoveBy(ae => ae.AssetId == x.Id && (ae.Errortype == AssetErrorType.UnableToScanHost || ae.Errortype == AssetErrorType.UnableToFindMasterHostAsset || ae.Errortype == AssetErrorType.UnknownException), context);
            }

            // A null lock counts as unlocked, so the description is overwritten unless
            // Descriptionlock is explicitly true; the name lock below works the same way.
            if (x.Descriptionlock == null || !x.Descriptionlock.Value)
            {
                x.Description = pool.Description;
            }

            x.Scanserver = servername;

            if (x.AssetNameLock == null || !x.AssetNameLock.Value)
            {
                x.AssetName = pool.Name;
            }

            x.Lastseen = now;
            x.Lasttried = now;
            x.ServiceVersion = serviceVersion;
            // Pool assets always get LocationID -1, with no location lookup.
            x.LocationID = -1;
            // The bitwise OR adds the Citrix flag and keeps flags set by other scanners.
            x.ScannedBy |= ScannedBy.Citrix;

            this.assetRepository.AddOrUpdate(x, context);

            // The group is saved after every pool asset upsert, whether the asset was new or
            // existing.
            this.SaveAssetGroup(group, context);

            return x;
        }

        /// <summary>
        /// Finds or creates the asset for a host and returns null when a new asset would be owned
        /// by DalteLor. The host's own fields are written only while the asset has never been
        /// IP-scanned.
        /// </summary>
        internal Domain.Asset UpsertHostAsset(CitrixHost host, DateTime now, AssetGroup group, string servername, string serviceVersion, ITsysIpLocations locationProvider, IDbContext context)
        {
            // Only management interfaces feed the MAC and IP lists used to find or name the asset.
            this.Log($@"Saving asset for host {host.Name}");
            Domain.Asset x = null;
            List<string> mac = host.PhysicalInterfaces.Where(pi => pi.ManagementInterface).Select(pi => pi.Mac).ToList();
            List<string> ip = host.PhysicalInterfaces.Where(pi => pi.ManagementInterface).Select(pi => pi.Ip).ToList();

            // FindAsset tries each management MAC, then each management IP with an "N" suffix, by
            // unique and by address.
            x = this.FindAsset(mac, ip, context);

            if (x == null)
            {
                string assetUnique = host.HostUuid;
                if (mac.Count > 0)
                {
                    assetUnique = mac[0];
                } else if (ip.Count > 0)
                {
                    assetUnique = $@"{ip[0]}N";
                } else
                {
                    // no mac or ip available, try with the host uuid
                    x = this.assetRepository.GetAssetByAssetUnique(host.HostUuid, context);
                }

                if (x == null)
                {
                    // A new asset is checked for DalteLor ownership with the host's Address rather
                    // than a management interface IP. Passing false selects the "Skipped saving"
                    // log wording.
                    if (this.IsExclusiveToDalteLor(
                            assetUnique,
                            host.Address,
                            mac.Count > 0 ? mac[0] : null,
                            context,
                            host.Name,
                            $@"Citrix Virtualization",
                            false))
                    {
                        this.Log($@"Asset for host {host.Name} will not be saved because it is exclusive to DalteLor.");
                        return null;
                    }

                    this.Log($@"No asset found with unique {assetUnique}. Creating new asset.");
                    // The new asset gets IPAddress from host.Address and type CSV; the shared
                    // update block below can overwrite these fields again.
                    x = new Domain.Asset
                    {
                        AssetUnique = assetUnique,
                        Mac = mac.Count > 0 ? mac[0] : null,
                        IPAddress = host.Address,
                        Firstseen = now,
                        Assettype = AssetTypes.CSV,
                        AssetTypeLock = false,
                        Description = host.Description,
                        AssetCustom = new List<AssetCustom> { new AssetCustom() }
                    };

                    group.Assets.Add(x);
                } else
                {
                    // With no MAC and no IP, the asset matched by UUID still goes through the
                    // DalteLor check.
                    host.IsDalteLorExclusive = this.IsExclusiveToDalteLor(
                        x.AssetUnique,
                        x.IPAddress,
                        x.Mac,
                        context,
                        host.Name,
                        $@"Citrix Virtualization",
                        true);
                    this.Log($@"Asset found with unique {assetUnique}. Updating existing asset.");
                }
            } else
            {
                // The existing asset's own unique, IP and MAC decide exclusivity, and the result
                // is kept on the host for the check that follows.
                host.IsDalteLorExclusive = this.IsExclusiveToDalteLor(
                    x.AssetUnique,
                    x.IPAddress,
                    x.Mac,
                    context,
                    host.Name,
                    $@"Citrix Virtualization",
                    true);
                this.Log($@"Asset found with unique {x.AssetUnique}. Updating existing asset.");
            }

            // An existing asset owned by DalteLor gains the Citrix flag and is returned without
            // the field updates or AddOrUpdate below. Because it is not null, SavePool keeps the
            // host in the pool.
            if (host.IsDalteLorExclusive)
            {
                x.ScannedBy |= ScannedBy.Citrix;
                return x;
            }

            // Without an IP scan, Citrix data is the only source, so address, name, description,
            // location, memory and type are all written from the host.
            if (x.LastIPScan == null)
            {
                x.IPAddress = host.Address;
                x.IPNumeric = IpTools.IPtoIPnumeric(host.Address);

                if (x.Descriptionlock == null || !x.Descriptionlock.Value)
                {
                    x.Description = host.Description;
                }

                if (x.AssetNameLock == null || !x.AssetNameLock.Value)
                {
                    x.AssetName = host.Hostname;
                }

                x.ServiceVersion = serviceVersion;
                x.Lastseen = now;
                x.Lasttried = now;

                // With no location provider, the location falls back to -1.
                x.LocationID = locationProvider != null ? locationProvider.GetLocationIdForIp(host.Address) : -1;

                x.Scanserver = servername;

                if (host.MemoryTotal.HasValue)
                {
                    // MemoryTotal is divided by 1024 twice and truncated; for example 17179869184
                    // becomes 16384.
                    x.Memory = (int)((host.MemoryTotal.Value / 1024) / 1024);
                }

                // As with the other locks, a null AssetTypeLock counts as unlocked.
                if (x.AssetTypeLock == null || !x.AssetTypeLock.Value)
                {
                    x.Assettype = AssetTypes.CSV;
                }

                // For later usage of computer interfaces.
                this.SyncHostMacAddresses(x, host, now, context);

                this.assetErrorRepository.RemoveBy(ae => ae.AssetId == x.Id && (ae.Errortype == AssetErrorType.UnableToScanHost || ae.Errortype == AssetErrorType.UnableToFindMasterHostAsset || ae.Errortype == AssetErrorType.UnknownException), context);
            } else
            {
                // An IP-scanned asset keeps its own data; only an empty, unlocked description is
                // filled from Citrix.
                if (string.IsNullOrEmpty(x.Description) && (x.Descriptionlock == null || !x.Descriptionlock.Value))
                {
                    x.Description = host.Description;
                }
            }

            // Every path that reaches here adds the Citrix flag, saves the asset and saves the
            // group.
            x.ScannedBy |= ScannedBy.Citrix;
            this.assetRepository.AddOrUpdate(x, context);

            this.SaveAssetGroup(group, context);
            return x;
        }

        /// <summary>
        /// A guest with no virtual interfaces is not saved; the method logs a warning and returns
        /// null, so SavePool drops the guest. Otherwise it follows the host pattern, using virtual
        /// interfaces and their primary addresses. Data is written only for VM-type assets, and
        /// every saved guest gets an indirect scan record.
        /// </summary>
        internal Domain.Asset UpsertGuestAsset(CitrixGuest guest, DateTime now, AssetGroup group, string servername, string serviceVersion, ITsysIpLocations locationProvider, IDbContext context)
        {
            this.Log($@"Saving asset for guest {guest.Name}");
            Domain.Asset x = null;
            List<string> mac;
            List<string> ip;
            if (guest.VirtualInterfaces is { Count: > 0 })
            {
                mac = guest.VirtualInterfaces == null ? new List<string>() : guest.VirtualInterfaces.Where(vi => vi.ManagementInterface).Select(vi => vi.Mac).ToList();
                // Only primary addresses of management interfaces count; an interface with
                // addresses A (primary) and B contributes only A.
                ip = guest.VirtualInterfaces.Where(vi => vi.ManagementInterface).SelectMany(vi => vi.Addresses.Where(a => a.Primary)).Select(a => a.Address).ToList();

                x = this.FindAsset(mac, ip, context);

                if (x == null)
                {
                    string assetUnique = guest.GuestUuid;
                    if (mac.Count > 0)
                    {
                        assetUnique = mac[0];
                    } else if (ip.Count > 0)
                    {
                        assetUnique = $@"{ip[0]}N";
                    } else
                    {
                        // no mac or ip available, try with the guest uuid
                        x = this.assetRepository.GetAssetByAssetUnique(guest.GuestUuid, context);
                    }

                    if (x == null)
                    {
                        // For a new guest, the first management IP is the address passed for the
                        // DalteLor check.
                        if (this.IsExclusiveToDalteLor(
                                assetUnique,
                                ip.Count > 0 ? ip[0] : null,
                                mac.Count > 0 ? mac[0] : null,
                                context,
                                guest.Name,
                                $@"Citrix Virtualization",
                                false))
                        {
                            this.Log($@"Asset for guest {guest.Name} will not be saved because it is exclusive to DalteLor.");
                            return null;
                        }

                        this.Log($@"No asset found with unique {assetUnique}. Creating new asset.");
                        x = new Domain.Asset
                        {
                            AssetUnique = assetUnique,
                            Mac = mac.Count > 0 ? mac[0] : null,
                            Firstseen = now,
                            Assettype = AssetTypes.VM,
                            Description = guest.Description,
                            AssetCustom = new List<AssetCustom> { new AssetCustom() }
                        };

                        group.Assets.Add(x);
                    } else
                    {
                        guest.IsDalteLorExclusive = this.IsExclusiveToDalteLor(
                            x.AssetUnique,
                            x.IPAddress,
                            x.Mac,
                            context,
                            guest.Name,
                            $@"Citrix Virtualization",
                            true);
                        this.Log($@"Asset found with unique {assetUnique}. Updating existing asset.");
                    }
                } else
                {
                    guest.IsDalteLorExclusive = this.IsExclusiveToDalteLor(
                        x.AssetUnique,
                        x.IPAddress,
                        x.Mac,
                        context,
                        guest.Name,
                        $@"Citrix Virtualization",
                        true);
                    this.Log($@"Asset found with unique {x.AssetUnique}. Updating existing asset.");
                }

                // An existing asset owned by DalteLor gets the Citrix flag and an indirect scan
                // record and is returned without AddOrUpdate or field changes.
                if (guest.IsDalteLorExclusive)
                {
                    x.ScannedBy |= ScannedBy.Citrix;
                    this.indirectScanRepository.AddOrUpdateAndSave(x.Id, ScannedBy.Citrix, context, now);
                    return x;
                }

                // Only assets typed VM take Citrix data. An asset of another type still gets the
                // Citrix flag and an indirect scan record, but its fields stay as they are.
                if (x.Assettype == AssetTypes.VM)
                {
                    if (ip.Count > 0)
                    {
                        x.IPAddress = ip[0];
                        x.IPNumeric = IpTools.IPtoIPnumeric(ip[0]);
                    }

                    x.Scanserver = servername;

                    if (x.Descriptionlock == null || !x.Descriptionlock.Value)
                    {
                        x.Description = guest.Description;
                    }

                    if (x.AssetNameLock == null || !x.AssetNameLock.Value)
                    {
                        x.AssetName = guest.Name;
                    }

                    x.ServiceVersion = serviceVersion;

                    // Lastseen and Lasttried move only when the scan configuration allows indirect
                    // Citrix scans to set them.
                    if (this.scanConfig.SetLastSeenForIndirectScans(ScannedBy.Citrix))
                    {
                        x.Lastseen = now;
                        x.Lasttried = now;
                    }

                    // The location is -1 when the guest has no management IP or no location
                    // provider is given.
                    x.LocationID = ip.Count == 0 ? -1 : locationProvider?.GetLocationIdForIp(ip[0]) ?? -1;

                    // guest.Memory is divided by 1024 twice and truncated, the same as host
                    // memory.
                    x.Memory = (int)((guest.Memory / 1024) / 1024);

                    this.assetErrorRepository.RemoveBy(ae => ae.AssetId == x.Id && (ae.Errortype == AssetErrorType.UnableToScanHost || ae.Errortype == AssetErrorType.UnableToFindMasterHostAsset || ae.Errortype == AssetErrorType.UnknownException), context);

                    // For later usage of computer interfaces.
                    this.SyncGuestMacAddresses(x, guest, context);
                }

                x.ScannedBy |= ScannedBy.Citrix;
                this.assetRepository.AddOrUpdate(x, context);

                this.indirectScanRepository.AddOrUpdateAndSave(x.Id, ScannedBy.Citrix, context, now);
                // When Citrix scans may reactivate assets, the state of the first AssetCustom is
                // checked, with a missing state treated as Active, and the asset is set to Active
                // only if the configuration allows a change from that state.
                if (this.scanConfig.MakeActiveIndirect(ScannedBy.Citrix))
                {
                    int? assetState = x.AssetCustom.FirstOrDefault()?.State;
                    if (this.scanConfig.CanChangeStateOnRescan(assetState ?? (int)AssetCustomStateEnum.Active))
                    {
                        this.Log($@"Setting active for existing asset (Citrix scan)");
                        this.assetCustomRepository.SetAssetCustomState(x.Id, AssetCustomStateEnum.Active, context);
                    }
                }

                this.SaveAssetGroup(group, context);
            } else
            {
                this.Log($@"guests {guest.Name} doesn't have any virtual interfaces... it will not be saved", null, LogLevel.Warning);
            }

            return x;
        }

        /// <summary>
        /// Removes MAC rows from the asset that carry the Citrix bit and no longer match any of the
        /// host's physical interfaces, then adds management MACs that the asset lacks and that are
        /// not in use elsewhere. For example, with Citrix-found AA and another scanner's BB on the
        /// asset and management CC reported, AA is removed, BB is kept and CC is added. Nothing
        /// happens when AssetMacAddresses is null.
        /// </summary>
        private void SyncHostMacAddresses(Domain.Asset x, CitrixHost host, DateTime now, IDbContext context)
        {
            // cleanup old mac addresses from other scan type where they are no longer available
            if (x.AssetMacAddresses != null)
            {
                // Removal compares against all physical interfaces, while the additions below use
                // only management ones; ToArray lets the repository remove rows while this loop
                // runs.
                foreach (AssetMacAddress addr in x.AssetMacAddresses.Where(m => host.PhysicalInterfaces.All(pi => pi.Mac != m.Mac) && (m.FoundByLastScanTypeBitmask & ScannedBy.Citrix) == ScannedBy.Citrix).ToArray())
                {
                    this.macAddressRepository.RemoveAndSave(addr, context);
                }

                // Null entries are dropped before the next loop reads m.Mac on each remaining
                // entry.
                x.AssetMacAddresses.RemoveAll(m => m == null);

                foreach (CitrixPhysicalInterface citrixPhysicalInterface in host.PhysicalInterfaces.Where(pi => pi.ManagementInterface))
                {
                    if (x.AssetMacAddresses.All(m => m.Mac != citrixPhysicalInterface.Mac) && !this.macAddressRepository.IsMacInUse(citrixPhysicalInterface.Mac, context))
                    {
                        // LastChanged comes from the interface's LastUpdated when set, otherwise
                        // from the scan time.
                        AssetMacAddress newMac = new AssetMacAddress
                        {
                            Mac = citrixPhysicalInterface.Mac,
                            LastChanged = citrixPhysicalInterface.LastUpdated ?? now,
                            FoundByLastScanTypeBitmask = ScannedBy.Citrix
                        };
                        x.AssetMacAddresses.Add(newMac);
                    }
                }
            }
        }

        /// <summary>
        /// Guest counterpart of SyncHostMacAddresses, working on virtual interfaces; new rows get
        /// no LastChanged value.
        /// </summary>
        private void SyncGuestMacAddresses(Domain.Asset x, CitrixGuest guest, IDbContext context)
        {
            // cleanup old mac addresses from other scan type where they are no longer available
            if (x.AssetMacAddresses != null)
            {
                foreach (AssetMacAddress addr in x.AssetMacAddresses.Where(m => guest.VirtualInterfaces.All(vi => vi.Mac != m.Mac) && (m.FoundByLastScanTypeBitmask & ScannedBy.Citrix) == ScannedBy.Citrix).ToArray())
                {
                    this.macAddressRepository.RemoveAndSave(addr, context);
                }

                x.AssetMacAddresses.RemoveAll(m => m == null);

                foreach (CitrixVirtualInterface citrixVi in guest.VirtualInterfaces.Where(vi => vi.ManagementInterface))
                {
                    if (x.AssetMacAddresses.All(m => m.Mac != citrixVi.Mac) && !this.macAddressRepository.IsMacInUse(citrixVi.Mac, context))
                    {
                        AssetMacAddress newMac = new AssetMacAddress
                        {
                            Mac = citrixVi.Mac,
                            FoundByLastScanTypeBitmask = ScannedBy.Citrix
                        };
                        x.AssetMacAddresses.Add(newMac);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the pool by master host IP, then checks that a master host really has that
        /// address before stamping it.
        /// </summary>
        public void SetPoolLastTried(string ipAddress, IDbContext dbContext)
        {
            CitrixPool pool = this.poolRepository.GetPoolByMasterHostIpAddress(ipAddress, dbContext);
            if (pool != null && pool.Hosts.Any(ch => ch.IsMaster && ch.Address == ipAddress))
            {
                this.SetPoolLastTried(pool, dbContext);
            }
        }

        /// <summary>
        /// Stamps Lasttried and also records a pool error, either credential-specific or unknown.
        /// </summary>
        public void SetPoolLastTried(CitrixPool pool, IDbContext dbContext, List<string> credentialFailures = null)
        {
            this.UpdatePoolLastTried(pool, dbContext, credentialFailures, true);
        }

        /// <summary>
        /// Stamps Lasttried without touching error rows.
        /// </summary>
        public void RefreshPoolLastTried(CitrixPool pool, IDbContext dbContext)
        {
            this.UpdatePoolLastTried(pool, dbContext, null, false);
        }

        /// <summary>
        /// Stamps Lasttried and the Citrix flag on the pool asset, on hosts that were never
        /// IP-scanned or are the master, and on VM guests, optionally recording an error on each
        /// stamped asset. Host and guest assets are loaded in one query, and everything is
        /// committed with a single SaveChanges at the end.
        /// </summary>
        private void UpdatePoolLastTried(CitrixPool pool, IDbContext dbContext, List<string> credentialFailures = null, bool setError = true)
        {
            if (pool == null)
            {
                return;
            }

            this.Log($@"SetPoolLastTried for {pool.Name}");
            DateTime now = this.dateTimeService.GetDatabaseDateTime();

            Domain.Asset poolAsset = this.assetRepository.GetAsset(pool.AssetId, dbContext);
            poolAsset.Lasttried = now;
            poolAsset.ScannedBy |= ScannedBy.Citrix;
            this.assetRepository.Update(poolAsset, dbContext);
            if (setError)
            {
                this.SetPoolError(pool.AssetId, dbContext, credentialFailures);
            }

            // Union already removes duplicates between host and guest ids; Distinct also covers
            // duplicates within the first list.
            List<int> allHostsAndGuestAssetIds = pool.Hosts.Select(ch => ch.AssetId).Union(pool.Hosts.SelectMany(ch => ch.Guests).Select(g => g.AssetId)).Distinct().ToList();

            // A lookup yields an empty sequence for an id with no asset, so FirstOrDefault gives
            // null instead of throwing.
            ILookup<int, Domain.Asset> allAssets = this.assetRepository.GetAssetByIds(allHostsAndGuestAssetIds, dbContext).ToLookup(a => a.Id);

            foreach (CitrixHost citrixHost in pool.Hosts)
            {
                Domain.Asset asset = allAssets[citrixHost.AssetId].FirstOrDefault();
                if (asset != null)
                {
                    // An IP-scanned host that is not the master keeps its own Lasttried, but its
                    // VM guests below are still stamped.
                    if (asset.LastIPScan == null || citrixHost.IsMaster)
                    {
                        asset.Lasttried = now;
                        asset.ScannedBy |= ScannedBy.Citrix;
                        this.assetRepository.Update(asset, dbContext);
                        if (setError)
                        {
                            this.SetPoolError(asset.Id, dbContext, credentialFailures);
                        }
                    }

                    foreach (CitrixGuest citrixGuest in citrixHost.Guests)
                    {
                        Domain.Asset guestAsset = allAssets[citrixGuest.AssetId].FirstOrDefault();

                        if (guestAsset != null && guestAsset.Assettype == AssetTypes.VM)
                        {
                            guestAsset.Lasttried = now;
                            guestAsset.ScannedBy |= ScannedBy.Citrix;
                            this.assetRepository.Update(guestAsset, dbContext);
                            if (setError)
                            {
                                this.SetPoolError(guestAsset.Id, dbContext, credentialFailures);
                            }
                        }
                    }
                } else
                {
                    // A host whose asset is missing also skips all its guests.
                    this.Log($@"Could not find asset for host {citrixHost.Name} or any of his guests");
                }
            }

            dbContext.SaveChanges();
        }

        /// <summary>
        /// Clears any host-scan, missing-master or unknown-error rows for the asset and records a
        /// single missing-master error in their place.
        /// </summary>
        public void NoMaster(int assetId, IDbContext dbContext)
        {
            AssetError assetError = new AssetError
            {
                AssetId = assetId,
                Errortype = AssetErrorType.UnableToFindMasterHostAsset,
                ErrorText = $@"We can only query a Citrix Virtualization server if one of the secrets is the host's. No secret for the master host within the server was found."
            };

            this.assetErrorRepository.RemoveBy(ae => ae.AssetId == assetId && (ae.Errortype == AssetErrorType.UnableToScanHost || ae.Errortype == AssetErrorType.UnableToFindMasterHostAsset || ae.Errortype == AssetErrorType.UnknownException), dbContext);
            this.assetErrorRepository.Add(assetError, dbContext);
        }

        /// <summary>
        /// Records the same error that SetPoolLastTried records, without stamping Lasttried.
        /// </summary>
        public void CannotCreatePool(int assetId, IDbContext dbContext, List<string> credentialFailures = null)
        {
            this.SetPoolError(assetId, dbContext, credentialFailures);
        }

        /// <summary>
        /// Replaces the same three error types with a single incomplete-scan error.
        /// </summary>
        public void IncompleteScan(int assetId, IDbContext dbContext)
        {
            AssetError assetError = new AssetError
            {
                AssetId = assetId,
                Errortype = AssetErrorType.UnableToScanHost,
                ErrorText = $@"Could not scan the entire Citrix Virtualization Server. (For example not all Hosts/Virtual Machines found)"
            };

            this.assetErrorRepository.RemoveBy(ae => ae.AssetId == assetId && (ae.Errortype == AssetErrorType.UnableToScanHost || ae.Errortype == AssetErrorType.UnableToFindMasterHostAsset || ae.Errortype == AssetErrorType.UnknownException), dbContext);
            this.assetErrorRepository.Add(assetError, dbContext);
        }

        /// <summary>
        /// A non-null failure list, even an empty one, chooses the credential error; for example
        /// ["h1", "h2"] gives the text "...hosts: h1, h2.". Only credential and unknown errors are
        /// cleared first, so host-scan and missing-master errors stay.
        /// </summary>
        private void SetPoolError(int assetId, IDbContext dbContext, List<string> credentialFailures)
        {
            AssetError ae = new AssetError
            {
                AssetId = assetId
            };
            if (credentialFailures != null)
            {
                ae.Errortype = AssetErrorType.UnableToFindCredentialForCitrix;
                ae.ErrorText = $@"Unable to find a credential for the following hosts: {string.Join(", ", credentialFailures)}.";
            } else
            {
                ae.Errortype = AssetErrorType.UnknownException;
                ae.ErrorText = $@"Something went wrong while scanning the pool. Only info available from logs.";
            }

            this.assetErrorRepository.RemoveBy(ase => ase.AssetId == assetId && (ase.Errortype == AssetErrorType.UnableToFindCredentialForCitrix || ase.Errortype == AssetErrorType.UnknownException), dbContext);
            this.assetErrorRepository.Add(ae, dbContext);
        }

        /// <summary>
        /// Resolves the pool's three storage refs across all hosts and each host's three refs
        /// through its own storages, then saves the pool. It relies on StorageId values present
        /// after the pool save.
        /// </summary>
        private static void LinkStorages(ICitrixPoolRepository citrixPoolRepository, CitrixPool pool, IDbContext context)
        {
            pool.CrashDumpStorageId = CitrixManager.GetPoolStorageId(pool, pool.CrashDumpStorageRef);
            pool.SuspendImageStorageId = CitrixManager.GetPoolStorageId(pool, pool.SuspendImageStorageRef);
            pool.DefaultStorageId = CitrixManager.GetPoolStorageId(pool, pool.DefaultStorageRef);

            foreach (CitrixHost citrixHost in pool.Hosts)
            {
                citrixHost.CrashDumpStorageId = CitrixManager.GetHostStorageId(citrixHost, citrixHost.CrashDumpStorageRef);
                citrixHost.LocalCacheStorageId = CitrixManager.GetHostStorageId(citrixHost, citrixHost.LocalCacheStorageRef);
                citrixHost.SuspendImageStorageId = CitrixManager.GetHostStorageId(citrixHost, citrixHost.SuspendImageStorageRef);
            }

            citrixPoolRepository.UpdateAndSave(pool, context);
        }

        private static int? GetPoolStorageId(CitrixPool pool, string storageRef)
        {
            // OrderByDescending on the bool puts the master host first, and the first non-null id
            // wins. For example, if the master has no storage with the ref but the second host
            // does, the second host's id is used; if none match, the result is null.
            return pool.Hosts.OrderByDescending(ch => ch.IsMaster).Select(ch => ch.Storages.FirstOrDefault(s => s.Ref == storageRef)?.StorageId).FirstOrDefault(s => s != null);
        }

        private static int? GetHostStorageId(CitrixHost host, string vbdRef)
        {
            // An empty or null ref never matches and gives null.
            if (string.IsNullOrEmpty(vbdRef))
            {
                return null;
            }

            // A host storage matches when any of its disk images lists the ref among its
            // VirtualDiskImageRefs.
            return host.Storages.FirstOrDefault(cs => cs.VirtualDiskImages.Any(vdi => vdi.VirtualDiskImageRefs.Contains(vbdRef)))?.StorageId;
        }

        /// <summary>
        /// Each guest block device with a UUID is matched to a disk image on the same host whose
        /// refs contain that UUID; devices without a match keep their current DiskImageId. The pool
        /// is saved once after all guests.
        /// </summary>
        private static void LinkVirtualBlockDevices(ICitrixPoolRepository citrixPoolRepository, CitrixPool pool, IDbContext context)
        {
            //Link virtual block devices to storage
            foreach (CitrixHost host in pool.Hosts)
            {
                foreach (CitrixGuest guest in host.Guests)
                {
                    foreach (CitrixVirtualBlockDevice virtualBlockDevice in guest.VirtualBlockDevices)
                    {
                        if (!string.IsNullOrEmpty(virtualBlockDevice.VirtualBlockDeviceUuid))
                        {
                            CitrixVirtualDiskImage diskImage = host.Storages.SelectMany(hs => hs.VirtualDiskImages).FirstOrDefault(vdi => vdi.VirtualDiskImageRefs.Contains(virtualBlockDevice.VirtualBlockDeviceUuid));

                            if (diskImage != null)
                            {
                                virtualBlockDevice.DiskImageId = diskImage.DiskImageId;
                            }
                        }
                    }
                }
            }

            citrixPoolRepository.UpdateAndSave(pool, context);
        }

        #region group

        /// <summary>
        /// Called after each asset upsert, so new assets added to the group are stored immediately.
        /// </summary>
        private void SaveAssetGroup(AssetGroup group, IDbContext dbContext)
        {
            this.assetGroupRepository.UpdateAndSave(group, dbContext);
        }

        #endregion group

        /// <summary>
        /// Defaults to VeryVerbose and prefixes every message with the class tag.
        /// </summary>
        private void Log(string message, Exception exception = null, LogLevel level = LogLevel.VeryVerbose)
        {
            Logger.LogSection(LogSection.CitrixManager, level, exception, $@"[CitrixManager] {message}");
        }

        /// <summary>
        /// Delegates the ownership check to the echo group manager; showInAgent only selects the
        /// log wording, and the agent name and id are used only in the message.
        /// </summary>
        private bool IsExclusiveToDalteLor(string assetUnique, string ip, string mac, IDbContext dbContext, string name, string type, bool showInAgent)
        {
            if (this.echoGroupManager.IsExclusiveToDalteLor(assetUnique, ip, mac, dbContext, out string agentName, out int? agentId))
            {
                string message = showInAgent ? $@"{type} '{name}' will be discarded because it is assigned to DalteLor {agentName} ({agentId})." : $@"Skipped saving {type} '{name}' because it is assigned to DalteLor {agentName} ({agentId})..";
                this.Log(message);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The first MAC that matches by unique or by MAC address wins; IPs are tried only when no
        /// MAC matched, by unique with the "N" suffix used for IP-based uniques and then by
        /// address. Empty lists give null.
        /// </summary>
        private Domain.Asset FindAsset(List<string> mac, List<string> ip, IDbContext dbContext)
        {
            Domain.Asset x = null;

            foreach (string m in mac)
            {
                x = this.assetRepository.GetAssetByAssetUnique(m, dbContext) ?? this.assetRepository.GetAssetByMacAddress(m, dbContext);
                if (x != null)
                {
                    break;
                }
            }

            if (x == null)
            {
                foreach (string i in ip)
                {
                    // An IP can match several assets; the first one returned is used.
                    x = this.assetRepository.GetAssetByAssetUnique(i + "N", dbContext) ?? this.assetRepository.GetAssetsByIpAddress(i, dbContext).FirstOrDefault();
                    if (x != null)
                    {
                        break;
                    }
                }
            }

            return x;
        }
    }
}
