/*
 * Adds to the boot-configuration repository a query that yields distinct BootConfigurationUni ids
 * as integers.
 */
using System.Collections.Generic;

using PrineMex.Domain.Boot;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Boot
{
	public interface IBootConfigurationRepository : IRepositoryBase<BootConfiguration>
	{
		IEnumerable<int> GetAllDistinctBootConfigurationUniIds(EF.Toolkit.IDbContext dbContext);
	}
}
