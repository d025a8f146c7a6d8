/*
 * Looks up and deletes the LinuxBios record for one asset id on top of RepositoryBase, running the
 * read through a ContextManager built from the factory and the caller's context.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxBiosRepository : RepositoryBase<LinuxBios>, ILinuxBiosRepository
    {
        public LinuxBiosRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Yields null when no row has this AssetId, since FirstOrDefault returns the default for a
        /// reference type.
        /// </summary>
        public LinuxBios GetByAssetId(int assetId, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).FirstOrDefault(p => p.AssetId == assetId);
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(p => p.AssetId == assetId, context);
        }
    }
}
