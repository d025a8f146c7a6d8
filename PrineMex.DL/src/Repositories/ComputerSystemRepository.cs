/*
 * Maps asset ids to the domain role found on their computer system rows. It uses the caller's
 * context, or one that ContextManager provides.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain;
using PrineMex.IDL;
using System;

namespace PrineMex.DL.Repositories
{
    [CLSCompliant(false)]
    public class ComputerSystemRepository : RepositoryBase<ComputerSystem>, IComputerSystemRepository
    {
        public ComputerSystemRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Assets with no matching row are left out of the dictionary. A null value means the row's
        /// DomainRole itself is null.
        /// </summary>
        public Dictionary<int, int?> GetDomainRoleByAssetIds(IEnumerable<int> assetIds, IDbContext context)
        {
            // The input is copied to a list, so it is enumerated only once and Contains runs
            // against a fixed set.
            var ids = assetIds.ToList();
            using var contextManager = new ContextManager(DbContextFactory, context);
            // An asset with several computer system rows keeps the first one read.
            return GetDbSet(contextManager.Context)
                .Where(cs => ids.Contains(cs.AssetId))
                .Select(cs => new { cs.AssetId, cs.DomainRole })
                .AsEnumerable()
                .GroupBy(cs => cs.AssetId)
                .ToDictionary(g => g.Key, g => g.First().DomainRole);
        }
    }
}
