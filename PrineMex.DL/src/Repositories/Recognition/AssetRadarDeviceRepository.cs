/*
 * Reads and prunes AssetRadarDevice rows, building on the generic RepositoryBase helpers. Every
 * method wraps the caller's IDbContext in a ContextManager built with the shared DbContextFactory.
 * Entity lookups use AsNoTracking, so the returned devices are detached and edits to them are not
 * saved through that context. The cleanup method is the only one that calls SaveChanges.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Recognition
{ // begin namespace PrineMex.DL.Repositories.Recognition

    /// <summary>
    ///     This class provides database access for the tables that are related to the AssetRadarDevice domain object.
    ///     It provides generic CRUD operations and provide you the ability to use the context and work with
    ///     a shared dbcontext.
    /// </summary>
    public class AssetRadarDeviceRepository : RepositoryBase<AssetRadarDevice>, IAssetRadarDeviceRepository
    {
        public AssetRadarDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public void RemoveOlderThanAndSave(DateTime olderThanDateTime, string scanServer, IDbContext context)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, context))
            {
                // Finds the row ranked 100,001st by LastSeen across the whole table, not just this
                // scan server. If that row is newer than the requested cutoff, the cutoff moves up
                // to it. Example: a cutoff of day 10 and that row seen on day 15 means rows seen
                // before day 15 are removed.
                var last100Scans = GetDbSet(cm.Context).OrderByDescending(z => z.LastSeen).Skip(100000).FirstOrDefault();
                if (last100Scans != null && last100Scans.LastSeen > olderThanDateTime)
                {
                    olderThanDateTime = last100Scans.LastSeen;
                }
                // Deletion is limited to the given scan server and uses the possibly raised
                // cutoff. Rows seen exactly at the cutoff are kept.
                RemoveBy(z => z.LastSeen < olderThanDateTime && z.ScanServer == scanServer, cm.Context);
                cm.Context.SaveChanges();
            }
        }

        public List<AssetRadarDevice> GetAssetRadarDevicesByMac(IDbContext context, string macAddress)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, context)) 
            {
                return cm.Context.Set<AssetRadarDevice>().AsNoTracking().Where(z => z.MacAddress == macAddress).ToList();
            }
        }

        public IList<AssetRadarDevice> GetAssetRadarDevicesByDeviceName(IDbContext context, string deviceName)
        {
            // Null, empty or whitespace names return an empty list without querying the database.
            if (string.IsNullOrWhiteSpace(deviceName))
            {
                return new List<AssetRadarDevice> { };
            }

            using (ContextManager cm = new ContextManager(DbContextFactory, context)) 
            {
                return cm.Context.Set<AssetRadarDevice>().AsNoTracking().Where(z => z.DeviceName == deviceName).ToList();
            }
        }

        public IList<AssetRadarDevice> GetExistingDevices(IDbContext context, DateTime beforeLastSeen)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, context))
            {
                var assetRadarDevices = cm.Context.Set<AssetRadarDevice>().AsNoTracking().Where(z => z.LastSeen >= beforeLastSeen);
                // Rows come back newest first, capped at 100,000, so the oldest matches beyond
                // that cap are left out.
                return assetRadarDevices.OrderByDescending(z => z.LastSeen).Take(100000).ToList();
            }
        }

        public IList<MacAddressLastSeen> GetLastSeenByMacAddresses(List<string> macAddresses, IDbContext context)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, context))
            {
                // Contains on the list becomes a SQL IN filter. A MAC address with several rows
                // yields one pair per row, and only the two projected columns are loaded.
                return GetDbSet(cm.Context).Where(z => macAddresses.Contains(z.MacAddress))
                    .Select(z => new MacAddressLastSeen
                    {
                        MacAddress = z.MacAddress,
                        LastSeen = z.LastSeen
                    }).ToList();
            }
        }

        /// <summary>
        /// Devices whose MAC address is not waiting in the recognition queue.
        /// </summary>
        public List<AssetRadarDevice> GetAssetRadarDevicesNotYetAddedToRecognition(IDbContext contextManagerContext)
        {
            using (ContextManager cm = new ContextManager(DbContextFactory, contextManagerContext))
            {
                // The queue set is referenced inside the query rather than loaded, so the Any
                // becomes a correlated NOT EXISTS check that runs in the database.
                var queue = cm.Context.Set<Domain.SystemRecognitionQueue>();
                return cm.Context.Set<AssetRadarDevice>().AsNoTracking()
                    .Where(d => !queue.Any(q => q.MacAddress == d.MacAddress))
                    .ToList();
            }
        }
    } // end class
} // end namespace
