using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;

namespace PrineMex.DL.Repositories.Linux
{
    /// <summary>
    /// Repository for Linux Volume operations
    /// </summary>
    public class LinuxVolumeRepository : RepositoryBase<LinuxVolume>, ILinuxVolumeRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinuxVolumeRepository"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        public LinuxVolumeRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the volumes for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The list of volumes.</returns>
        public IList<LinuxVolume> GetByAssetId(int assetId, IDbContext context)
        {
            // The list must be built inside the block, since the manager may own and dispose the
            // context.
            using (var cm = new ContextManager(this.DbContextFactory, context))
            {
                // Results stay tracked by the context; an asset with no volumes gives an empty
                // list.
                return this.GetDbSet(cm.Context)
                    .Where(x => x.AssetId == assetId)
                    .ToList();
            }
        }

        /// <summary>
        /// Deletes the volumes for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The number of deleted records.</returns>
        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Removal uses the base class with the asset filter and returns the number of removed
            // volume records.
            return this.RemoveBy(x => x.AssetId == assetId, context);
        }
    }
}
