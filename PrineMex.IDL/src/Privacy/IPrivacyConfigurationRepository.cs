/*
 * Adds to the generic privacy configuration repository a boolean check per server name and a
 * lookup that returns a string for a given server name.
 */
namespace PrineMex.IDL.Privacy;

#region

using EF.Toolkit;
using PrineMex.Domain.Privacy;
using PrineMex.IDL.Base;

#endregion

public interface IPrivacyConfigurationRepository : IRepositoryBase<PrivacyConfiguration>
{
	bool AllowsAdvancedMetrics(string serverName, IDbContext context);

	string GetServerName(string thisServer, IDbContext context);
}
