using System.Collections.Generic;
using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;

using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Linux
{
    /// <summary>
    /// Repository for Linux Volume Group operations
    /// </summary>
    public class LinuxVolumeGroupRepository : RepositoryBase<LinuxVolumeGroup>, ILinuxVolumeGroupRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinuxVolumeGroupRepository"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        public LinuxVolumeGroupRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the volume groups for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The list of volume groups.</returns>
        public IList<LinuxVolumeGroup> GetByAssetId(int assetId, IDbContext context)
        {
            // Loaded groups stay tracked so that their child collections can be edited and later
            // removed through the same context.
            using (var cm = new ContextManager(this.DbContextFactory, context))
            {
                // Both child collections are eagerly loaded so callers can compare and delete
                // logical and physical volumes without lazy loading after the context closes.
                return this.GetDbSet(cm.Context)
                    .Include(x => x.LogicalVolumes)
                    .Include(x => x.PhysicalVolumes)
                    .Where(x => x.AssetId == assetId)
                    .ToList();
            }
        }

        /// <summary>
        /// Deletes the logical volumes for the specified volume group.
        /// </summary>
        /// <param name="toDelete">The logical volumes to delete.</param>
        /// <param name="context">The database context.</param>
        public void DeleteLogicalVolumes(List<LinuxLogicalVolume> toDelete, IDbContext context)
        {
            // This writes directly to the passed context rather than through a context manager, so
            // context must not be null, and nothing is deleted until the caller saves it.
            context.Set<LinuxLogicalVolume>().RemoveRange(toDelete);
        }

        /// <summary>
        /// Deletes the physical volumes for the specified volume group.
        /// </summary>
        /// <param name="toDelete">The physical volumes to delete.</param>
        /// <param name="context">The database context.</param>
        public void DeletePhysicalVolumes(List<LinuxPhysicalVolume> toDelete, IDbContext context)
        {
            // As with logical volumes, this only marks entities as deleted in the given context;
            // the caller's save commits them, and an empty list does nothing.
            context.Set<LinuxPhysicalVolume>().RemoveRange(toDelete);
        }

        /// <summary>
        /// Deletes the volume groups for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The number of deleted records.</returns>
        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Groups for the asset are removed through the base class; the returned count covers
            // the matched group records only.
            return this.RemoveBy(x => x.AssetId == assetId, context);
        }
    }
}
