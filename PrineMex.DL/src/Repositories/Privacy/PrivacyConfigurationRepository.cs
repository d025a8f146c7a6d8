/*
 * Reads per-server privacy settings through the base repository's FirstOrDefault, always on the
 * caller's context.
 */
using System;

using Ralvorix.EF.Toolkit;
using PrineMex.DL.Repositories.Base;
using PrineMex.Domain.Privacy;
using PrineMex.IDL.Privacy;

namespace PrineMex.DL.Repositories.Privacy
{
    public class PrivacyConfigurationRepository : RepositoryBase<PrivacyConfiguration>, IPrivacyConfigurationRepository
    {
        public PrivacyConfigurationRepository(IDbContextFactory dbContextFactory) : base(dbContextFactory)
        {
        }

        public bool AllowsAdvancedMetrics(string serverName, IDbContext context)
        {
            if (string.IsNullOrWhiteSpace(serverName))
            {
                return false;
            }

            var lowerCaseServerName = serverName?.ToLowerInvariant();

            // Both sides are lower-cased, so "WEB01" matches a stored "web01"; no matching row
            // gives false.
            return FirstOrDefault(x => x.ServerName.ToLower() == lowerCaseServerName, context)?.AllowMetrics ?? false;
        }

        public string GetServerName(string thisServer, IDbContext context)
        {
            // Takes the first row with any non-empty name, not one matching thisServer; with no
            // such row, thisServer comes back unchanged.
            return FirstOrDefault(x => x.ServerName != string.Empty, context)?.ServerName?.ToLowerInvariant() ?? thisServer;
        }
    }
}
