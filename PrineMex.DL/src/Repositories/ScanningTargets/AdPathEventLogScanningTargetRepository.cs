/*
 * Fetches the event-log scanning targets that belong to one server name, with each target's
 * ScanningServer loaded. The query runs on the context handed over by ContextManager, which
 * receives both the caller's context and the repository's factory.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using Microsoft.EntityFrameworkCore;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using PrineMex.DL.Repositories.Base;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class AdPathEventLogScanningTargetRepository : RepositoryBase<BaseEventLogScanningTarget>, IAdPathEventLogsScanningTargetRepository
    {
        public AdPathEventLogScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public System.Collections.Generic.List<Domain.ScanningTargets.BaseEventLogScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (var contextManager = new ContextManager(DbContextFactory, context, null, 19, $"{nameof(GetByServerName)}", $"{nameof(AdPathEventLogScanningTargetRepository)}"))
            {
                // AsSingleQuery loads targets and servers in one joined SQL query. ServerName must
                // match exactly, and no match returns an empty list. ToList runs the query before
                // the using block disposes the manager.
                return (from epl in base.GetDbSet(contextManager.Context).AsSingleQuery().Include(t => t.ScanningServer) where epl.ServerName == serverName select epl).ToList();
            }
        }
    }
}
