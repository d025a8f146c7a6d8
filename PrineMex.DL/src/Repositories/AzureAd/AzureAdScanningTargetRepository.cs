/*
 * Looks up Azure AD scanning targets by server name or by Id. Both queries eager-load each
 * target's ScanSchedule in a single SQL statement. They run inside a ContextManager that is
 * disposed once the results are loaded.
 */
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.AzureAd;
using PrineMex.IDL;
using PrineMex.IDL.AzureAd;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace PrineMex.DL.Repositories.AzureAd
{
    public class AzureAdScanningTargetRepository : RepositoryBase<AzureAdScanningTarget>, IAzureAdScanningTargetRepository
    {
        #region Constructors

        public AzureAdScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {

        }

        #endregion

        /// <summary>
        /// Returns all targets whose ServerName equals the argument, or an empty list when none
        /// match. The match is an equality test run in the database.
        /// </summary>
        public List<AzureAdScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return this.GetDbSet(contextManager.Context)
                .AsSingleQuery()
                .Include(x => x.ScanSchedule)
                .Where(x => x.ServerName == serverName)
                .ToList();
        }

        /// <summary>
        /// Returns the target with this Id, with its schedule loaded, or null when no target has
        /// that Id.
        /// </summary>
        public AzureAdScanningTarget GetByTargetId(int targetId, IDbContext context)
        {
            using var contextManager = new ContextManager(DbContextFactory, context);
            return this.GetDbSet(contextManager.Context)
                .AsSingleQuery()
                .Include(x => x.ScanSchedule)
                .FirstOrDefault(x => x.Id == targetId);
        }
    }
}
