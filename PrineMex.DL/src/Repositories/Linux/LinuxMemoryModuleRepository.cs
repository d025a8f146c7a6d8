/*
 * Looks up and deletes LinuxMemoryModule rows by asset id on RepositoryBase. Each call receives an
 * IDbContext from the caller and passes it to ContextManager for the read or to RemoveBy for the
 * delete.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxMemoryModuleRepository : RepositoryBase<LinuxMemoryModule>, ILinuxMemoryModuleRepository
    {
        public LinuxMemoryModuleRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<LinuxMemoryModule> GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // ToList forces the query to execute before the using block disposes
                // contextManager. An asset without modules gives an empty list.
                return GetDbSet(contextManager.Context)
                    .Where(memoryModule => memoryModule.AssetId == assetId)
                    .ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Same AssetId match as the read, handed to RemoveBy; its int result is returned
            // unchanged.
            return RemoveBy(memoryModule => memoryModule.AssetId == assetId, context);
        }
    }
}
