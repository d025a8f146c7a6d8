using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;

namespace PrineMex.DL.Repositories
{
    public class SoftwareRepository : RepositoryBase<Software>, ISoftwareRepository
    {
        public SoftwareRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets software by the asset it was scanned for
        /// </summary>
        /// <param name="assetId">ID of the asset we want to search software for</param>
        /// <param name="context">The database context to use, can be null</param>
        /// <returns>Collection of all software scanned for a particular asset or an empty collection when no software has been found</returns>
        public IList<Software> GetByAssetId(int assetId, IDbContext context)
        {
            // SoftwareUni is loaded eagerly, so callers can read the title after the context is
            // gone.
            using (var cm = new ContextManager(DbContextFactory, context))
                return GetDbSet(cm.Context).Where(x => x.AssetId == assetId).Include(x => x.SoftwareUni).ToList();
        }

        /// <summary>
        /// Gets timestamp of the most recently scanned software by asset ID
        /// </summary>
        /// <param name="assetId">ID of the asset we want to search last scanned timestamp of software for</param>
        /// <param name="context">The database context to use, can be null</param>
        /// <returns>Last scanned timestamp of software</returns>
        public DateTime GetLastScannedByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // All of the asset's rows are loaded and the maximum is taken in memory. Max
                // throws on an empty list, so the count check returns DateTime.MinValue when the
                // asset has no software.
                var list = GetDbSet(cm.Context).Where(x => x.AssetId == assetId).ToList();
                return list.Count > 0 ? list.Max(x => x.Scandate) : DateTime.MinValue;
            }
        }

        /// <summary>
        /// Gets all distinct SoftwareUni IDs from software table
        /// </summary>
        /// <param name="context">The database context to use, can be null</param>
        /// <returns>Collection of distinct SoftwareUni IDs</returns>
        public IEnumerable<int> GetAllDistinctSoftwareUniIds(IDbContext context)
        {
            // The query is materialized with ToList, so it runs while the context is still open,
            // before the using block has ended.
            using (var cm = new ContextManager(DbContextFactory, context))
                return GetDbSet(cm.Context).Select(x => x.SoftwareUniId).Distinct().ToList();
        }

        /// <summary>
        /// Gets software by its ID
        /// </summary>
        /// <param name="softwareId">ID of the software we want to search</param>
        /// <param name="context">The database context to use, can be null</param>
        /// <returns>Software instance on null if none has been found</returns>
        public Software GetBySoftwareId(int softwareId, IDbContext context)
        {
            // Returns null when no row has this ID.
            using (var cm = new ContextManager(DbContextFactory, context))
                return GetDbSet(cm.Context).Where(x => x.Id == softwareId).Include(x => x.SoftwareUni).FirstOrDefault();
        }

        /// <summary>
        /// Gets software by the asset it was scanned for and the name of the software
        /// </summary>
        /// <param name="assetId">ID of the asset we want to search software for</param>
        /// <param name="softwareName">Name of the software (or sub string of the name)</param>
        /// <param name="context">The database context to use, can be null</param>
        /// <returns>Collection of all software scanned for the particular asset and with the given name or an empty collection when no software has been found</returns>
        public IList<Software> GetByAssetIdAndSoftwareName(int assetId, string softwareName, IDbContext context)
        {
            // The name is lowered here and the column is lowered in SQL, so the match ignores case
            // on both sides. A null name throws before any query runs, and an empty name matches
            // every title on the asset.
            var lowerCaseName = softwareName.ToLowerInvariant();
            using (var cm = new ContextManager(DbContextFactory, context))
                return GetDbSet(cm.Context)
                    .Where(x => x.AssetId == assetId && x.SoftwareUni.SoftwareName.ToLower().Contains(lowerCaseName)).Include(x => x.SoftwareUni)
                    .ToList();
        }
    }
}
