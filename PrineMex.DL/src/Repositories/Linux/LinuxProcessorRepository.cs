/*
 * Reads and removes the processor rows of one asset by AssetId, using the base repository helpers.
 * The read resolves its context through a ContextManager built from the stored factory and the
 * context the caller passes in.
 */
namespace PrineMex.DL.Repositories.Linux
{
    using System.Collections.Generic;
    using System.Linq;
    using Ralvorix.EF.Toolkit;
    using PrineMex.DL.Repositories.Base;
    using PrineMex.Domain.Linux;
    using PrineMex.IDL.Linux;

    public class LinuxProcessorRepository : RepositoryBase<LinuxProcessor>, ILinuxProcessorRepository
    {
        public LinuxProcessorRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public IList<LinuxProcessor> GetByAssetId(int assetId, IDbContext context)
        {
            using (var cm = new ContextManager(DbContextFactory, context))
            {
                // ToList runs the filter while the manager is still open, so the caller gets a
                // plain list that does not depend on it.
                return GetDbSet(cm.Context).Where(o => o.AssetId == assetId).ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            return RemoveBy(o => o.AssetId == assetId, context);
        }
    }
}
