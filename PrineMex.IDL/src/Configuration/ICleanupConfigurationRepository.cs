/*
 * Adds cleanup-configuration reads: all configurations, or the one for a given server name.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Configuration;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Configuration
{
	public interface ICleanupConfigurationRepository : IRepositoryBase<CleanupConfiguration>
	{
		IEnumerable<CleanupConfiguration> GetAllCleanupConfigurations(IDbContext dbContext);
		/// <summary>
		/// Returns a single record for the server name rather than a list.
		/// </summary>
		CleanupConfiguration GetCleanupConfiguration(string serverName, IDbContext dbContext);
	}
}
