/*
 * Looks up and deletes LinuxNetworkDetection rows by asset id using RepositoryBase. The caller's
 * IDbContext goes to ContextManager when reading and to RemoveBy when deleting, with one shared
 * asset filter.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.Linux
{
    public class LinuxNetworkDetectionRepository : RepositoryBase<LinuxNetworkDetection>, ILinuxNetworkDetectionRepository
    {
        public LinuxNetworkDetectionRepository(IDbContextFactory dbContextFactory)
            : base(dbContextFactory)
        {
        }

        public IList<LinuxNetworkDetection> GetByAssetId(int assetId, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context))
            {
                // The list is built with ToList inside the using block, so no query stays pending
                // after contextManager is disposed. No matches means an empty list.
                return GetDbSet(contextManager.Context)
                    .Where(detection => detection.AssetId == assetId)
                    .ToList();
            }
        }

        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Deletes all detections for the asset through RemoveBy and returns its int result.
            return RemoveBy(detection => detection.AssetId == assetId, context);
        }
    }
}
