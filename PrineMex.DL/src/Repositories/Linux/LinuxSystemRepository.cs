using System.Linq;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Linux;
using PrineMex.IDL.Linux;

using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.Linux
{
    /// <summary>
    /// Repository for Linux System operations
    /// </summary>
    public class LinuxSystemRepository : RepositoryBase<LinuxSystem>, ILinuxSystemRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinuxSystemRepository"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        public LinuxSystemRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the LinuxSystem for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The LinuxSystem or null if not found.</returns>
        public LinuxSystem GetByAssetId(int assetId, IDbContext context)
        {
            // The manager works on the caller's context when one is passed; the query must run and
            // materialize inside this block, before the manager is disposed.
            using (var cm = new ContextManager(this.DbContextFactory, context))
            {
                // Without an ordering, FirstOrDefault returns an arbitrary row if an asset has
                // several systems; an asset with none yields null.
                return this.GetDbSet(cm.Context)
                    .FirstOrDefault(x => x.AssetId == assetId);
            }
        }

        /// <summary>
        /// Deletes the LinuxSystem for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The number of deleted records.</returns>
        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Removal is delegated to the base class with the asset filter, and the count it
            // returns is passed through unchanged, so zero means the asset had no system rows.
            return this.RemoveBy(x => x.AssetId == assetId, context);
        }
    }
}
