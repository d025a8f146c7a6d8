using System.Collections.Generic;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.ScanningTargets;
using PrineMex.IDL.ScanningTargets;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Repositories.ScanningTargets
{
    // The Windows computer scanning targets (WindowsComputerBaseScanningTargetMap). The entity keeps its scan type as
    // text: the number is compared in that form.
    public class WindowsComputerScanningTargetRepository : RepositoryBase<WindowsComputerBaseScanningTarget>, IWindowsComputerScanningTargetRepository
    {
        public WindowsComputerScanningTargetRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public List<WindowsComputerBaseScanningTarget> GetByServerName(string serverName, IDbContext context)
        {
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).AsSingleQuery().Include(y => y.ScanningServer)
                    .Where(item => item.ServerName == serverName).ToList();
            }
        }

        public bool GetTargetExists(string serverName, string scanTarget, string netbiosDomain, int scanType, IDbContext context)
        {
            string type = scanType.ToString();
            using (ContextManager manager = new ContextManager(DbContextFactory, context))
            {
                return GetDbSet(manager.Context).Any(item => item.ServerName == serverName && item.Scantarget == scanTarget && item.Netbiosdomain == netbiosDomain && item.Scantype == type);
            }
        }
    }
}
