/*
 * Adds remote-configuration reads filtered by category and environment. Also returns the
 * last-changed date of one key within that category and environment.
 */
using System.Collections.Generic;

using PrineMex.Domain.Configuration;
using PrineMex.Domain.Enums;
using PrineMex.IDL.Base;
using System;

namespace PrineMex.IDL.Configuration
{
	public interface IRemoteConfigurationRepository : IRepositoryBase<RemoteConfiguration>
	{
		IList<RemoteConfiguration> GetAllForCategoryAndEnvironment(ConfigurationCategory category, ConfigurationEnvironment environment, EF.Toolkit.IDbContext context);

        /// <summary>
        /// The context comes first here, unlike the method above, and the nullable result lets an
        /// implementation report no date.
        /// </summary>
        DateTime? GetLastChangedDateByUniqueKey(EF.Toolkit.IDbContext context, ConfigurationCategory category, ConfigurationEnvironment environment, string key);
    }
}
