using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Recognition;
using PrineMex.IDL.Recognition;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Recognition
{
    /// <summary>
    /// Represents the CatalogOsRepository
    /// </summary>
    public class CatalogOsRepository : RepositoryBase<CatalogOs>, ICatalogOsRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CatalogOsRepository" /> class.
        /// </summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        public CatalogOsRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the new os ids.
        /// </summary>
        /// <param name="context">The database context.</param>
        public List<long> GetNewOsIds(IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            var cmOs = cm.Context.Set<CatalogOs>().Select(x => x.Id);
            // Null and non-positive OsId values are dropped because they mean no operating system
            // was recognized, so they must never be reported as missing.
            var linkedOs = cm.Context.Set<DeviceRecognition>().Where(x => x.OsId != null && x.OsId > 0).Select(x => x.OsId.Value).Union(cm.Context.Set<AssetRecognition>().Where(x => x.OsId != null && x.OsId > 0).Select(x => x.OsId.Value));
            // Returns each referenced id at most once, because Union removes duplicates across
            // both recognition tables. The query stays IQueryable until ToList, so the whole
            // anti-join runs in one database round trip. If the catalog is empty, every referenced
            // id comes back.
            return linkedOs.Where(x => !cmOs.Contains(x)).ToList();
        }

        /// <summary>
        /// Gets the old os ids.
        /// </summary>
        /// <param name="referenceDateTime">Date and time to compare os expiration date to.</param>
        /// <param name="context">The database context.</param>
        public List<long> GetOldOsIds(DateTime referenceDateTime, IDbContext context)
        {
            using var cm = new ContextManager(this.DbContextFactory, context);
            // The comparison is strict, so an entry updated exactly at referenceDateTime is not
            // returned.
            var oldOs = cm.Context.Set<CatalogOs>().AsNoTracking().Where(x => x.LastOnlineUpdateTimeUtc < referenceDateTime).Select(x => x.Id);
            return oldOs.ToList();
        }
    }
}
