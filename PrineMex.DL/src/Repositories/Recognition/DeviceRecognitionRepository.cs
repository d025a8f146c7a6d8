/*
 * Looks up, saves and prunes DeviceRecognition rows keyed by MAC address, building on
 * RepositoryBase. Lookups and batch saves run inside ContextManager scopes around the caller's
 * context, and RemoveOldAndUnlinked deletes stale rows whose MAC address no asset still holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Ralvorix.EF.Toolkit;
using Ralvorix.EF.Toolkit.Extensions;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Recognition
{
    public class DeviceRecognitionRepository :
        RepositoryBase<DeviceRecognition>,
        IDeviceRecognitionRepository,
        ICanRemoveOldAndUnlinked
    {
        public DeviceRecognitionRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public DeviceRecognition FindByMacAddress(string mac, IDbContext context)
        {
            // Passes the caller's context straight to the base FirstOrDefault without a
            // ContextManager of its own, and returns the first row with that MAC.
            Expression<Func<DeviceRecognition, bool>> pred = x => x.MacAddress == mac;
            return this.FirstOrDefault(pred, context);
        }

        public IList<DeviceRecognition> FindByMacAddresses(List<string> macs, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            // Contains over the list is translated to an IN test. FindByAsNoTracking returns the
            // rows untracked, so changing them does not update the context.
            Expression<Func<DeviceRecognition, bool>> pred = x => macs.Contains(x.MacAddress);
            return this.FindByAsNoTracking(pred, cm.Context);
        }

        public void AddOrUpdateAndSave(IEnumerable<DeviceRecognition> entities, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            // ReSharper disable PossibleMultipleEnumeration
            var dbContext = (DbContext)cm.Context;
            // Each entity goes through AddOrUpdate on the shared DbContext, and one SaveChanges
            // commits the batch. A context that is not a DbContext fails at the cast.
            foreach (var entity in entities)
            {
                dbContext.AddOrUpdate(entity);
            }

            cm.SaveChanges();
            // ReSharper restore PossibleMultipleEnumeration
        }

        /// <summary>
        /// Removes recognitions older than the cutoff whose MAC address no asset holds any more.
        /// </summary>
        public int RemoveOldAndUnlinked(DateTime dateTimeToDelete, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            var assets = cm.Context.Set<Domain.Asset>();
            // Age is judged by RecognitionDate, which must be strictly before the cutoff. A row
            // survives while any asset lists its MAC as Mac or in AssetMacAddresses. The delete
            // runs in the database and returns the number of rows removed.
            return GetDbSet(cm.Context)
                .Where(r => r.RecognitionDate < dateTimeToDelete
                            && !assets.Any(a => a.Mac == r.MacAddress || a.AssetMacAddresses.Any(m => m.Mac == r.MacAddress)))
                .ExecuteDelete();
        }
    }
}
