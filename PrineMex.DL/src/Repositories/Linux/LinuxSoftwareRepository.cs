/*
 * Serves the software rows of an asset and the set of software ids in use across every asset. Both
 * reads open a ContextManager over the injected factory and the caller's context and build a list
 * before it is disposed; the delete goes through the base RemoveBy.
 */
namespace PrineMex.DL.Repositories.Linux
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Linux;
    using PrineMex.IDL.Linux;

    public class LinuxSoftwareRepository : RepositoryBase<LinuxSoftware>, ILinuxSoftwareRepository
    {
        public LinuxSoftwareRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<LinuxSoftware> GetByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // An asset with no software rows gives an empty list.
                return GetDbSet(cm.Context).Where(o => o.AssetId == assetId).ToList();
            }
        }

        public IEnumerable<int> GetAllDistinctSoftwareUniIds(IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Reads the whole table, not just one asset, and keeps each id once: rows with ids
                // 7, 7 and 9 give 7 and 9. The result is a list typed as IEnumerable.
                return GetDbSet(cm.Context).Select(o => o.SoftwareUniId).Distinct().ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // The delete uses the same AssetId filter as GetByAssetId.
            return RemoveBy(o => o.AssetId == assetId, context);
        }
    }
}
