/*
 * Reads and deletes Citrix pool graphs through Entity Framework Core. The lookup methods filter
 * the pool set and pass the query through FullyIncluded, so one query returns the pool with its
 * interfaces, networks, hosts, storages, guests, templates and appliances; FirstOrDefault then
 * runs it. Deletion comes in two forms. RemoveAndSave walks the loaded entities and saves each
 * child group before its owner, while DeleteHostsAndGuests sends set-based deletes straight to the
 * database. Each query or delete method takes an IDbContext and passes it to ContextManager,
 * GetDbSet or RemoveBy.
 */
using PrineMex.Domain.Citrix;
using PrineMex.IDL.Citrix;
using PrineMex.DL.Repositories.Base;

using Ralvorix.EF.Toolkit;

using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Citrix
{
    /// <summary>
    /// Adds pool-specific lookups and deletes to the generic operations inherited from
    /// RepositoryBase, such as GetDbSet and RemoveBy.
    /// </summary>
    public class CitrixPoolRepository : RepositoryBase<CitrixPool>, ICitrixPoolRepository
    {
        public CitrixPoolRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        /// <summary>
        /// Removes the entire pool and all child-entities (Hosts, Guests, Networks etc)
        /// </summary>
        public void RemoveAndSave(CitrixPool pool, IDbContext context)
        {
            // A null pool is ignored, so nothing is deleted or saved.
            if (pool == null)
                return;

            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // ToArray copies each collection first, so the loop walks a fixed list even if
                // deleting an entity changes the navigation collection it came from.
                foreach (var network in pool.Networks.ToArray())
                {
                    contextManager.Context.Delete(network);
                }

                // Networks are committed before any host is touched, and each later SaveChanges
                // likewise commits one group of children before the entity that holds them.
                contextManager.Context.SaveChanges();

                foreach (var host in pool.Hosts.ToArray())
                {
                    foreach (var storage in host.Storages.ToArray())
                    {
                        contextManager.Context.Delete(storage);
                    }

                    contextManager.Context.SaveChanges();

                    foreach (var guest in host.Guests.ToArray())
                    {
                        contextManager.Context.Delete(guest);
                    }

                    contextManager.Context.SaveChanges();
                    // The host delete is only queued here. It is committed by the next host's
                    // storage save or, for the last host, by the save after the loop.
                    contextManager.Context.Delete(host);
                }

                contextManager.Context.SaveChanges();

                foreach (var pbd in pool.PhysicalInterfaces.ToArray())
                {
                    contextManager.Context.Delete(pbd);
                }

                contextManager.Context.SaveChanges();

                foreach (var vif in pool.VirtualInterfaces.ToArray())
                {
                    contextManager.Context.Delete(vif);
                }

                contextManager.Context.SaveChanges();

                // The pool row goes last, after every dependent group has been saved.
                contextManager.Context.Delete(pool);
                contextManager.Context.SaveChanges();
            }
        }

        public CitrixPool GetPoolByMacAddress(string macAddress, IDbContext context)
        {
            // Loads the full graph and returns null when no pool matches. The query has no
            // ordering, so if several pools share the MAC, which one comes back is not defined.
            return FullyIncluded(GetDbSet(context)
                .Where(x => x.PhysicalInterfaces.Any(y => y.Mac == macAddress)))
                .FirstOrDefault();
        }

        public CitrixPool GetPoolByIpAddress(string ipAddress, IDbContext context)
        {
            return FullyIncluded(GetDbSet(context)
                .Where(x => x.PhysicalInterfaces.Any(y => y.Ip == ipAddress)))
                .FirstOrDefault();
        }

        public CitrixPool GetPoolById(int poolId, IDbContext context)
        {
            var pools = GetDbSet(context);
            var pool = FullyIncluded(pools.Where(x => x.PoolId == poolId));

            return pool.FirstOrDefault();
        }

        public CitrixPool GetPoolByAssetId(int assetId, IDbContext context)
        {
            var pools = GetDbSet(context);
            var pool = FullyIncluded(pools.Where(x => x.AssetId == assetId));

            return pool.FirstOrDefault();
        }

        /// <summary>
        /// gets a pool by matching the ip address of its master host
        /// </summary>
        /// <param name="hostIpAddress">master host ip address</param>
        public CitrixPool GetPoolByMasterHostIpAddress(string hostIpAddress, IDbContext context)
        {
            // Unlike the other lookups, this loads only Hosts and their Guests, not the full
            // graph.
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Only a host flagged IsMaster whose Address equals the given string exactly
                // qualifies; a non-master host with that address does not.
                var pools = GetDbSet(contextManager.Context)
                    .Include(x => x.Hosts)
                    .ThenInclude(x => x.Guests)
                    .Where(x => x.Hosts.Any(y => y.Address == hostIpAddress && y.IsMaster));

                var pool = pools.FirstOrDefault();
                return pool;
            }
        }

        public int DeleteHostsAndGuests(List<int> hostIds, List<int> guestIds, IDbContext context)
        {
            var rowsDeleted = 0;

            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // ExecuteDelete sends a bulk delete matched on AssetId to the database without
                // loading or tracking entities. An empty list skips its query, and a null list
                // throws on Count.
                if (guestIds.Count > 0)
                    rowsDeleted += contextManager.Context.Set<CitrixGuest>().Where(x => guestIds.Contains(x.AssetId)).ExecuteDelete();

                // Hosts go after guests, and the result is the sum of both row counts; for
                // example, 3 guests and 1 host return 4.
                if (hostIds.Count > 0)
                    rowsDeleted += contextManager.Context.Set<CitrixHost>().Where(x => hostIds.Contains(x.AssetId)).ExecuteDelete();
            }

            return rowsDeleted;
        }

        public int DeletePoolByAssetId(int assetId, IDbContext context)
        {
            // Returns whatever count RemoveBy reports for pools with this AssetId.
            return RemoveBy(x => x.AssetId == assetId, context);
        }

        private static IQueryable<CitrixPool> FullyIncluded(IQueryable<CitrixPool> pools)
        {
            // Include(x => x.Hosts) is repeated because each ThenInclude chain follows a single
            // path. EF Core merges the repeats, so hosts are joined once, while storages,
            // interfaces, PCIs, extra infos and guests each get their own branch. The method only
            // composes the query, and nothing runs until the caller enumerates it.
            return pools
                .Include(x => x.VirtualInterfaces)
                .Include(x => x.PhysicalInterfaces)
                .Include(x => x.Networks)
                    .ThenInclude(network => network.VirtualInterfaces)
                .Include(x => x.Networks)
                    .ThenInclude(network => network.PhysicalInterfaces)
                .Include(x => x.Hosts)
                    .ThenInclude(host => host.Storages)
                    .ThenInclude(storage => storage.PhysicalBlockDevices)
                .Include(x => x.Hosts)
                    .ThenInclude(host => host.Storages)
                    .ThenInclude(storage => storage.VirtualDiskImages)
                .Include(x => x.Hosts)
                    .ThenInclude(host => host.PhysicalInterfaces)
                .Include(x => x.Hosts)
                    .ThenInclude(host => host.Pcis)
                .Include(x => x.Hosts)
                    .ThenInclude(host => host.ExtraInfos)
                .Include(x => x.Hosts)
                    .ThenInclude(host => host.Guests)
                    .ThenInclude(guest => guest.VirtualInterfaces)
                .Include(x => x.Hosts)
                    .ThenInclude(host => host.Guests)
                    .ThenInclude(guest => guest.VirtualBlockDevices)
                .Include(x => x.Templates)
                .Include(x => x.Appliances);
        }
    }
}
