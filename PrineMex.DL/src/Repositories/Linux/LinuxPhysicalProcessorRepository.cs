/*
 * Fetches and deletes the physical processor rows recorded for one asset, matching on AssetId. The
 * read opens a ContextManager from the injected factory and the caller's context; the delete
 * passes the same predicate to the base class's RemoveBy.
 */
namespace PrineMex.DL.Repositories.Linux
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Linux;
    using PrineMex.IDL.Linux;

    public class LinuxPhysicalProcessorRepository : RepositoryBase<LinuxPhysicalProcessor>, ILinuxPhysicalProcessorRepository
    {
        public LinuxPhysicalProcessorRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<LinuxPhysicalProcessor> GetByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // Calling ToList inside the using block runs the query before the manager is
                // disposed; no matching rows yields an empty list, not null.
                return GetDbSet(cm.Context).Where(o => o.AssetId == assetId).ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Removal uses the same AssetId filter as the read above.
            return RemoveBy(o => o.AssetId == assetId, context);
        }
    }
}
