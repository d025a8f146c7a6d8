/*
 * Declares the system driver Uni store with the same name-to-id and unique-key lookups as
 * IDriverUniRepository. Also adds an unused-record query and an int-returning removal by age.
 */
using System.Collections.Generic;

using PrineMex.Domain.DriverScanning;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.DriverScanning
{
	public interface ISystemDriverUniRepository : IRepositoryBase<SystemDriverUni>
	{
		// DTO returns 'Name':'Id' pairs
		Dictionary<string, int> GetAllAsNameAndId(EF.Toolkit.IDbContext context);
		/// <summary>
		/// This interface does not inherit IDriverUniRepository&lt;SystemDriverUni&gt;, so it
		/// cannot be passed where that interface is expected unless the implementing class also
		/// declares it.
		/// </summary>
		int GetUniqueKey(Utilities.Data.IDB db, EF.Toolkit.IDbContext dbContext, SystemDriverUni systemDriverUni);
		IEnumerable<SystemDriverUni> GetAllUnusedSystemDriverUnis(EF.Toolkit.IDbContext context);
		int RemoveAndSaveMultipleOlderThanDays(int numberOfDays, EF.Toolkit.IDbContext dbContext);
	}
}
