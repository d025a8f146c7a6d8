/*
 * Loads or removes the physical hard disk rows of a single asset, filtering on AssetId. Reads go
 * through a ContextManager over the shared factory and the given context, and the delete hands the
 * same filter to the base RemoveBy.
 */
namespace PrineMex.DL.Repositories.Linux
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Linux;
    using PrineMex.IDL.Linux;

    public class LinuxPhysicalHardDiskRepository : RepositoryBase<LinuxPhysicalHardDisk>, ILinuxPhysicalHardDiskRepository
    {
        public LinuxPhysicalHardDiskRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<LinuxPhysicalHardDisk> GetByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // The list is built before the manager is disposed, which keeps the query from
                // running after the using block ends.
                return GetDbSet(cm.Context).Where(o => o.AssetId == assetId).ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // The int returned is whatever RemoveBy reports for this asset filter.
            return RemoveBy(o => o.AssetId == assetId, context);
        }
    }
}
