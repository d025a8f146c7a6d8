/*
 * Joins the shared repository contract with the driver Uni lookups for printer driver Uni records.
 * Adds an unused-record query and an int-returning removal by age in days.
 */
using System.Collections.Generic;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
    public interface IPrinterDriverUniRepository : IRepositoryBase<PrinterDriverUni>, IDriverUniRepository<PrinterDriverUni>
    {
		IEnumerable<PrinterDriverUni> GetAllUnusedPrinterDriverUnis(EF.Toolkit.IDbContext dbContext);
		int RemoveAndSaveMultipleOlderThanDays(int numberOfDays, EF.Toolkit.IDbContext dbContext);
	}
}
