/*
 * Reads PrinterDriverDevice rows whose Name appears in a given list of driver names, using the
 * caller's context wrapped in a ContextManager that is disposed at method end.
 */
#nullable disable
using System.Collections.Generic;
using System.Linq;
using PrineMex.Domain.DriverScanning;
using PrineMex.DL.Repositories.Base;
using PrineMex.IDL.DriverScanning;
using Ralvorix.EF.Toolkit;

namespace PrineMex.DL.Repositories.DriverScanning
{
    public class PrinterDriverDeviceRepository : RepositoryBase<PrinterDriverDevice>, IPrinterDriverDeviceRepository
    {
        public PrinterDriverDeviceRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory) { }

        public IEnumerable<PrinterDriverDevice> GetPrinterDriverDevicesByDriverNames(List<string> printerDriverNames, IDbContext context)
        {
            using ContextManager contextMgr = new(this.DbContextFactory, context);
            // Contains becomes an IN list in the query, so an empty list returns no rows, and name
            // matching follows the database collation. ToList runs before the context manager is
            // disposed.
            return this.GetDbSet(contextMgr.Context).Where(x => printerDriverNames.Contains(x.Name)).ToList();
        }
    }
}
