/*
 * Adds a query for printer driver devices matched by a list of printer driver names.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
	public interface IPrinterDriverDeviceRepository : IRepositoryBase<PrinterDriverDevice>
	{
		IEnumerable<PrinterDriverDevice> GetPrinterDriverDevicesByDriverNames(List<string> printerDriverNames, IDbContext context);
	}
}
