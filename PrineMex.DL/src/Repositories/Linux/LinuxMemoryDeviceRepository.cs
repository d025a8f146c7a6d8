/*
 * Looks up and deletes LinuxMemoryDevice rows by asset id through RepositoryBase. The read runs
 * inside a ContextManager built from the factory and the given context, and the delete goes
 * through RemoveBy with the same filter.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxMemoryDeviceRepository : RepositoryBase<LinuxMemoryDevice>, ILinuxMemoryDeviceRepository
    {
        public LinuxMemoryDeviceRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<LinuxMemoryDevice> GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // Materialised with ToList while contextManager is still in scope, so the caller
                // gets a loaded list, possibly empty, rather than a deferred query.
                return GetDbSet(contextManager.Context)
                    .Where(memoryDevice => memoryDevice.AssetId == assetId)
                    .ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // The predicate mirrors the read filter, so anything GetByAssetId lists for this asset
            // is what RemoveBy targets.
            return RemoveBy(memoryDevice => memoryDevice.AssetId == assetId, context);
        }
    }
}
