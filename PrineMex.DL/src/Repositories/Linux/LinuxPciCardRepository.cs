/*
 * Reads and deletes the PCI card rows tied to one asset id through the base repository's set and
 * removal helpers. Both methods take a caller-supplied context; the read wraps it in a
 * ContextManager built from the factory passed at construction.
 */
namespace PrineMex.DL.Repositories.Linux
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Linux;
    using PrineMex.IDL.Linux;

    public class LinuxPciCardRepository : RepositoryBase<LinuxPciCard>, ILinuxPciCardRepository
    {
        public LinuxPciCardRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<LinuxPciCard> GetByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // ToList runs the filter while the manager is still open, so no deferred query
                // outlives the using block; an asset with no cards gives an empty list.
                return GetDbSet(cm.Context).Where(o => o.AssetId == assetId).ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(o => o.AssetId == assetId, context);
        }
    }
}
