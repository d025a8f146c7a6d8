/*
 * Looks up and deletes LinuxMemoryController rows by asset id on RepositoryBase. Unlike the
 * list-returning repositories alongside it, the read yields a single entity for an asset, not a
 * collection.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxMemoryControllerRepository : RepositoryBase<LinuxMemoryController>, ILinuxMemoryControllerRepository
    {
        public LinuxMemoryControllerRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public LinuxMemoryController GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // FirstOrDefault returns null when the asset has no controller. With several
                // matches and no ordering, which one comes back is not fixed.
                return GetDbSet(contextManager.Context)
                    .FirstOrDefault(controller => controller.AssetId == assetId);
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Removes every controller row for the asset, not just the one that GetByAssetId would
            // return.
            return RemoveBy(controller => controller.AssetId == assetId, context);
        }
    }
}
