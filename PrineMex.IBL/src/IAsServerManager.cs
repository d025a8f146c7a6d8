/*
 * Declares operations on AsServer records, each run through the caller's IDbContext: listing all
 * servers, fetching or updating one, and changing one server's settings by name, singly or through
 * a property dictionary.
 */
using System.Collections.Generic;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;

namespace PrineMex.IBL
{
    public interface IAsServerManager
    {
        IList<AsServer> GetAsServers(IDbContext dbContext);
        void DisableCheckAssetRadarCompatibilityNow(string serverName, IDbContext dbContext);
        void DisableInstallRadarDriverNow(string serverName, IDbContext dbContext);
        void UpdateMultipleConfigProperties(string serverName, Dictionary<string, object> properties, IDbContext dbContext);
        AsServer GetAsServerByName(string serverName, IDbContext dbContext);
        AsServer UpdateAsServer(AsServer asServer, IDbContext dbContext);
    }
}
