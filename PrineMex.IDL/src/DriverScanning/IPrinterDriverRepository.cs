/*
 * Adds to the printer driver repository the driver names for one asset and the distinct
 * PrinterDriverUni ids.
 */
using System.Collections.Generic;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
    public interface IPrinterDriverRepository : IRepositoryBase<PrinterDriver>
    {
        List<string> GetNamesByAssetId(int assetId, EF.Toolkit.IDbContext dbContext);
        IEnumerable<int> GetAllDistinctPrinterDriverUniIds(EF.Toolkit.IDbContext dbContext);
    }
}
