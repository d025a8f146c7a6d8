/*
 * Deletes group memberships that belong to a container other than the given one but whose child
 * object sits in the given container, using the base repository's RemoveBy on a
 * ContextManager-wrapped context.
 */
using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL.AzureAd;
using PrineMex.Logging;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.AzureAd
{
    [CLSCompliant(false)]
    public class AzureAdGroupMembershipRepository : RepositoryBase<AzureAdGroupMembership>, IAzureAdGroupMembershipRepository
    {
        public AzureAdGroupMembershipRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        /// <summary>
        /// Also removes memberships when the child is within another container
        /// </summary>
        public void RemoveMismatches(int containerId, IDbContext context)
        {
            Logger.LogSection(LogSection.Sync, LogLevel.Debug);
            using var contextManager = new ContextManager(DbContextFactory, context);

            var mismatches = GetDbSet(contextManager.Context).AsSingleQuery().Include(p => p.AzureAdObjectChild).Where(p => p.AzureAdContainerId != containerId);
            // Example: for containerId 5, a membership in container 3 whose child is in container
            // 5 is removed, while one whose child is in container 3 is kept.
            foreach (var child in mismatches.Where(p => p.AzureAdObjectChild.AzureAdContainerId == containerId))
            {
                RemoveBy(p => p.Id == child.Id, contextManager.Context);
            }
        }
    }
}
