/*
 * Gives the same asset-keyed lookup and delete for LinuxEnclosure: the read goes through a
 * ContextManager scope and the delete goes through the inherited RemoveBy.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxEnclosureRepository : RepositoryBase<LinuxEnclosure>, ILinuxEnclosureRepository
    {
        public LinuxEnclosureRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public LinuxEnclosure GetByAssetId(int assetId, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).FirstOrDefault(p => p.AssetId == assetId);
            }
        }

        /// <summary>
        /// Passes the caller's context straight to RemoveBy and returns its int result unchanged.
        /// </summary>
        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(p => p.AssetId == assetId, context);
        }
    }
}
