/*
 * Adds a query for system driver PnP entities matched by a list of driver names, returned as a
 * List.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
	public interface ISystemDriverPnpEntityRepository : IRepositoryBase<SystemDriverPnpEntity>
	{
		List<SystemDriverPnpEntity> GetSystemDriverPnpEntitiesByDriverNames(List<string> driverNames, IDbContext context);
	}
}
