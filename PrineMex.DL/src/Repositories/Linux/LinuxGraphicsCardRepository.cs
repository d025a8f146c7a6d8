/*
 * Returns and deletes the LinuxGraphicsCard rows recorded for an asset id, reading through a
 * ContextManager scope and deleting through the inherited RemoveBy.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxGraphicsCardRepository : RepositoryBase<LinuxGraphicsCard>, ILinuxGraphicsCardRepository
    {
        public LinuxGraphicsCardRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<LinuxGraphicsCard> GetByAssetId(int assetId, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                // Every card row for the asset is loaded into a list before the manager is
                // disposed, and no match yields an empty list.
                return GetDbSet(manager.Context).Where<LinuxGraphicsCard>(p => p.AssetId == assetId).ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(p => p.AssetId == assetId, context);
        }
    }
}
