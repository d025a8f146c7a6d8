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
    /// Repository for Linux User Group Membership operations
    /// </summary>
    public class LinuxUserGroupMembershipRepository : RepositoryBase<LinuxUserGroupMembership>, ILinuxUserGroupMembershipRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinuxUserGroupMembershipRepository"/> class.
        /// </summary>
        /// <param name="dbContextFactory">The database context factory.</param>
        public LinuxUserGroupMembershipRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Gets the user group memberships for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <param name="disableTracking">If set to <c>true</c> tracking is disabled.</param>
        /// <returns>The list of user group memberships.</returns>
        public List<LinuxUserGroupMembership> GetByAssetId(int assetId, IDbContext context, bool disableTracking = false)
        {
            // Entities come back attached to the manager's context unless tracking is disabled, so
            // callers that edit them should pass their own context to keep the changes.
            using (var cm = new ContextManager(this.DbContextFactory, context))
            {
                var q = this.GetDbSet(cm.Context);

                // No-tracking results are read-only snapshots; changes made to them are not saved
                // by the context.
                if (disableTracking)
                {
                    // AsNoTracking returns a new query, so the result must be assigned back to q
                    // or the option is lost.
                    q = q.AsNoTracking();
                }

                // ToList runs the query here, while the context is still open; an asset with no
                // memberships gives an empty list, not null.
                return q
                    .Where(x => x.AssetId == assetId)
                    .ToList();
            }
        }

        /// <summary>
        /// Deletes the user group memberships for a specific asset.
        /// </summary>
        /// <param name="assetId">The asset ID.</param>
        /// <param name="context">The database context.</param>
        /// <returns>The number of deleted records.</returns>
        public int DeleteByAssetId(int assetId, IDbContext context)
        {
            // Removal goes through the base class with the same asset filter used for reading; the
            // result is the number of removed records.
            return this.RemoveBy(x => x.AssetId == assetId, context);
        }
    }
}
