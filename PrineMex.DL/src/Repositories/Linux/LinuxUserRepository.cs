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
    /// Repository for Linux User operations
    /// </summary>
    public class LinuxUserRepository : RepositoryBase<LinuxUser>, ILinuxUserRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinuxUserRepository"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        public LinuxUserRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the users for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <param name="disableTracking">If set to <c>true</c> tracking is disabled.</param>
        /// <returns>The list of users.</returns>
        public List<LinuxUser> GetByAssetId(int assetId, IDbContext context, bool disableTracking = false)
        {
            // The query must be materialized inside this block, since the manager may dispose a
            // context it created itself.
            using (var cm = new ContextManager(this.DbContextFactory, context))
            {
                var q = this.GetDbSet(cm.Context);

                // Disabling tracking also applies to the included logons, so neither users nor
                // logons are attached.
                if (disableTracking)
                {
                    q = q.AsNoTracking();
                }

                // AsSingleQuery loads users and their logons in one joined query instead of split
                // queries, so both come from one consistent read; an asset with no users gives an
                // empty list.
                return q
                    .AsSingleQuery()
                    .Include(x => x.UserLogon)
                    .Where(x => x.AssetId == assetId)
                    .ToList();
            }
        }

        /// <summary>
        /// Deletes the users for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The number of deleted records.</returns>
        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Only users matching the asset are removed here; whether their logons go with them
            // depends on the model's delete behaviour.
            return this.RemoveBy(x => x.AssetId == assetId, context);
        }
    }
}
