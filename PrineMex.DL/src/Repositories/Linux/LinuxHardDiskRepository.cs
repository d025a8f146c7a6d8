/*
 * Looks up and deletes LinuxHardDisk rows by asset id on top of RepositoryBase. Both methods take
 * a caller-supplied IDbContext: the read hands it to ContextManager and the delete hands it to
 * RemoveBy.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxHardDiskRepository : RepositoryBase<LinuxHardDisk>, ILinuxHardDiskRepository
    {
        public LinuxHardDiskRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<LinuxHardDisk> GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // ToList runs the query inside the using block, so the rows are loaded before
                // contextManager is disposed. An asset with no disks yields an empty list, not
                // null.
                return GetDbSet(contextManager.Context)
                    .Where(hardDisk => hardDisk.AssetId == assetId)
                    .ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Uses the same asset filter as GetByAssetId and returns RemoveBy's int result as is.
            return RemoveBy(hardDisk => hardDisk.AssetId == assetId, context);
        }
    }
}
