/*
 * Reads the event-log scanning targets that belong to one server name from the database, loading
 * each target's ScanningServer along with it; the repository base supplies the context factory and
 * the entity set.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    public class WindowsComputerEventLogScanningTargetRepository : RepositoryBase<BaseEventLogScanningTarget>, IWindowsComputerEventLogScanningTargetRepository
    {
        public WindowsComputerEventLogScanningTargetRepository(IDbContextFactory dbContextFactory): base(dbContextFactory)
        {
        }

        public List<BaseEventLogScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                // ToList runs the query inside the using block, so the rows are fetched before the
                // manager is disposed; AsSingleQuery loads the included ScanningServer in the same
                // SQL query rather than in a separate one.
                return (from item in GetDbSet(manager.Context).AsSingleQuery().Include(y => y.ScanningServer)
                        where item.ServerName == serverName
                        select item).ToList();
            }
        }
    }
}
