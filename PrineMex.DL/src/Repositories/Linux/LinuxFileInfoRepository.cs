/*
 * Fetches and deletes the LinuxFileInfo rows of an asset. The read returns every match as a list
 * rather than a single row, and the delete goes through the inherited RemoveBy.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxFileInfoRepository : RepositoryBase<LinuxFileInfo>, ILinuxFileInfoRepository
    {
        public LinuxFileInfoRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<LinuxFileInfo> GetByAssetId(int assetId, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                // ToList runs the query while the manager is still open, and an asset with no rows
                // gives an empty list, not null.
                return GetDbSet(manager.Context).Where<LinuxFileInfo>(p => p.AssetId == assetId).ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(p => p.AssetId == assetId, context);
        }
    }
}
