/*
 * Extends the repository for BootConfigurationUni records with a query for unused ones and a
 * removal by age given in days.
 */
using System.Collections.Generic;

using PrineMex.Domain.Boot;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Boot
{
	public interface IBootConfigurationUniRepository : IRepositoryBase<BootConfigurationUni>
	{
		IEnumerable<BootConfigurationUni> GetUnusedBootConfigurationUnis(EF.Toolkit.IDbContext dbContext);
		/// <summary>
		/// Returns void, unlike the int-returning day-count removals in the driver Uni
		/// repositories, so callers get no count here.
		/// </summary>
		void RemoveAndSaveMultipleOlderThanDays(int numberOfDays, EF.Toolkit.IDbContext dbContext);
	}
}
