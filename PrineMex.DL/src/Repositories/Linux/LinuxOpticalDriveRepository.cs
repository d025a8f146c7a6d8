/*
 * Looks up and deletes LinuxOpticalDrive rows by asset id on RepositoryBase. Reads run inside a
 * ContextManager made from the factory and the given context, and deletes go through RemoveBy.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxOpticalDriveRepository : RepositoryBase<LinuxOpticalDrive>, ILinuxOpticalDriveRepository
    {
        public LinuxOpticalDriveRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<LinuxOpticalDrive> GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // ToList loads the drives before contextManager is disposed at the end of the
                // using block. An asset with no drives gives an empty list.
                return GetDbSet(contextManager.Context)
                    .Where(drive => drive.AssetId == assetId)
                    .ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Uses the same AssetId filter as the read and passes RemoveBy's int result back to
            // the caller.
            return RemoveBy(drive => drive.AssetId == assetId, context);
        }
    }
}
