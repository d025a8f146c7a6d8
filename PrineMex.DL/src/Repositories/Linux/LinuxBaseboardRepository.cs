/*
 * Reads and removes Linux baseboard rows by asset id, each using the caller's context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxBaseboardRepository : RepositoryBase<LinuxBaseboard>, ILinuxBaseboardRepository
    {
        public LinuxBaseboardRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public LinuxBaseboard GetByAssetId(int assetId, IDbContext context)
        {
            // The manager is built from the factory and the caller's context and is disposed when
            // the method returns.
            using var contextManager = new ContextManager(DbContextFactory, context);

            return GetDbSet(contextManager.Context).FirstOrDefault(b => b.AssetId == assetId);
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Every row with this asset id matches, not only the first one that GetByAssetId would
            // return.
            return RemoveBy(b => b.AssetId == assetId, context);
        }
    }
}
